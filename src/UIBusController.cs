/*
 * Button handlers write static input fields that other scripts read. Acelerar flips its value's
 * sign when PalancaCambios.cambioReversa is set, Frenar changes a shared material's emission, and
 * Lights switches the bus's "lights" child on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIBusController : MonoBehaviour
{
    public static int inputAcelerar;
    public static int inputFrenar;
    private bool lightsOn;
    public Renderer bondiRenderer;
    Color emissionColor = Color.white;

    public void Acelerar(int value)
    {
        if (PalancaCambios.cambioReversa)
        {
            // A value of 1 becomes -1 when cambioReversa is set.
            inputAcelerar = -value;
        }
        else
        {
            inputAcelerar = value;
        }
        // Pressing Acelerar always clears inputFrenar.
        inputFrenar = 0;
    }

    public void Frenar(int value)
    {
        inputFrenar = value;

        float curBrillo = 0.0f;

        if (value == 1)
        {
            // A value of 1 gives alpha 0.7, and any other value gives 0.5.
            curBrillo = 0.7f;
        }
        else
        {
            curBrillo = 0.5f;
        }

        emissionColor.a = curBrillo;
        // This edits the shared material, so every renderer that uses it changes too.
        bondiRenderer.sharedMaterial.SetColor("_EmissionColor", emissionColor);
    }

    public void Lights()
    {
        // lightsOn starts false, so the first call turns the lights on.
        GameObject lightChild = GameObject.FindWithTag("PlayerBus").transform.root.FindChild("lights").gameObject;

        if (lightsOn)
        {
            lightChild.SetActive(false);
            lightsOn = false;
        }
        else
        {
            lightChild.SetActive(true);
            lightsOn = true;
        }
    }
}
