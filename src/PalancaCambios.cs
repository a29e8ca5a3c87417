using UnityEngine;

/// <summary>
/// Gear lever: forward or reverse.
/// </summary>
public class PalancaCambios : MonoBehaviour
{
    public static bool cambioReversa;

    public void CambiarMarcha()
    {
        cambioReversa = !cambioReversa;
    }
}
