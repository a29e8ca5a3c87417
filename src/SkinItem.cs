using UnityEngine;

/// <summary>
/// A row of the skin list, filled by SkinMod.UpdateList.
/// </summary>
public class SkinItem : MonoBehaviour
{
    public string skinName;
    public Texture2D skinTexture;

    public void OnButtonSelect()
    {
        SkinMod.instance.SelectSkin(skinTexture);
    }

    public void OnButtonDelete()
    {
        SkinMod.instance.Delete(skinName);
    }
}
