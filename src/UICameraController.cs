/*
 * Each button instance has a camControl direction and sets the matching static flag when pressed,
 * then clears it when released, so other scripts can poll girarDerecha and girarIzquierda.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UICameraController : MonoBehaviour
{
    public enum CameraControl { girar_derecha, girar_izquierda}
    public static bool girarDerecha;
    public static bool girarIzquierda;
    public CameraControl camControl;

    public void PressRotarCamara()
    {
        if (camControl == CameraControl.girar_derecha)
        {
            girarDerecha = true;
        }
        if (camControl == CameraControl.girar_izquierda)
        {
            girarIzquierda = true;
        }
    }

    public void UnpressRotarCamara()
    {
        if (camControl == CameraControl.girar_derecha)
        {
            girarDerecha = false;
        }
        if (camControl == CameraControl.girar_izquierda)
        {
            girarIzquierda = false;
        }
    }

}
