/*
 * Downloads an image from a typed URL, saves it as a PNG in a Skins folder under
 * Application.persistentDataPath, and rebuilds a UI list with one item per saved file. Picking a
 * skin puts its texture on the bus model and records it in selectedSkin, which keeps UpdateList
 * from destroying that texture during a rebuild. Only the first SkinMod to run Awake becomes the
 * static instance, and only that instance refreshes the list in OnEnable. Every download outcome
 * is reported through ShowResult's tinted panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SkinMod : MonoBehaviour
{
    public static SkinMod instance;
    public GameObject targetBusModel;
    public Color colorSuccess, colorError, colorDownloading;
    public RectTransform listContainer, listItem;
    public Texture2D selectedSkin;
    public GameObject panelResult;
    public Text downloadResult;
    public InputField inputFieldName, inputFieldURL;


    private void Awake()
    {
        // Later copies keep running, but because they never become the instance, OnEnable skips
        // the list refresh for them.
        if (instance == null)
            instance = this;
    }

    private void OnEnable()
    {
        if(instance == this)
            UpdateList();
    }

    public void OnButtonDownload()
    {
        if(inputFieldName.text == string.Empty)
        {
            ShowResult("Write a name.", colorError);
            return;
        }
        if (inputFieldURL.text == string.Empty)
        {
            ShowResult("Write a URL.", colorError);
            return;
        }
        else
        {
            // The name field is read again when the download ends, so the saved file takes
            // whatever name is in the field at that moment.
            StartCoroutine(DownloadSkin(inputFieldURL.text));
        }
    }

    IEnumerator DownloadSkin(string url)
    {
        Debug.Log("[SkinMod] Downloading...");
        ShowResult("Downloading...", colorDownloading);
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("[SkinMod] Failed.");
            ShowResult(www.error, colorError);
        } else
        {
            Debug.Log("[SkinMod] Success.");
            ShowResult("Success.", colorSuccess);
            SaveSkinToDisk(inputFieldName.text, www.texture);
        }
    }

    public void SaveSkinToDisk(string name, Texture2D texture)
    {
        Debug.Log(Application.persistentDataPath);
        System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/Skins");
        byte[] bytes = texture.EncodeToPNG();
        // GetFileName drops any folder part of the typed name, so "a/b" is saved as "b.png" inside
        // Skins.
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/Skins/" + System.IO.Path.GetFileName(name) + ".png", bytes);
        UpdateList();
        Debug.Log("[SkinMod] Saved texture to disk.");
    }

    public void UpdateList()
    {
        var scene = SceneManager.GetActiveScene();
        // The list is rebuilt only in the scene named "menu"; in any other scene it is left
        // unchanged.
        if (scene.name != "menu")
            return;
        
        if(listContainer.childCount > 0)
        {
            foreach (Transform child in listContainer)
            {
                // The skin on the bus stays.
                Texture2D oldTexture = child.GetComponentInChildren<SkinItem>().skinTexture;
                // The selected texture is still shown on the bus, so it is kept; every other
                // item's texture is freed before that item is removed.
                if (oldTexture != selectedSkin)
                    Destroy(oldTexture);
                Destroy(child.gameObject);
            }
        }

        System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(Application.persistentDataPath + "/Skins");
        // With no Skins folder yet, the list stays empty after the old items are cleared.
        if (!info.Exists)
            return;
        System.IO.FileInfo[] fileInfo = info.GetFiles();
        foreach(System.IO.FileInfo item in fileInfo)
        {
            // 512x512 is only the starting size; LoadImage resizes the texture to match the stored
            // image.
            Texture2D newTexture = new Texture2D(512, 512);
            newTexture.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/Skins/" + item.Name));

            RectTransform rect = Instantiate(listItem);
            rect.SetParent(listContainer);
            // Position and scale are reset after parenting so each new item starts at the same
            // place and size.
            rect.anchoredPosition = new Vector2(0f, 0f);
            rect.localScale = new Vector3(1f, 1f, 1f);
            rect.GetComponentInChildren<Text>().text = item.Name;
            // The stored name includes the extension, which Delete uses unchanged.
            rect.GetComponentInChildren<SkinItem>().skinName = item.Name;
            rect.GetComponentInChildren<SkinItem>().skinTexture = newTexture;
        }
    }

    public void SelectSkin(Texture2D texture)
    {
        // Only the first Renderer found under the bus model gets the texture.
        targetBusModel.GetComponentInChildren<Renderer>().material.mainTexture = texture;
        this.selectedSkin = texture;
    }

    public void Delete(string name)
    {
        System.IO.File.Delete(Application.persistentDataPath + "/Skins/" + name);
        UpdateList();
    }

    void ShowResult(string result, Color color)
    {
        panelResult.SetActive(true);
        panelResult.GetComponent<Image>().color = color;
        downloadResult.text = result;
    }

    public void ResetForm()
    {
        inputFieldURL.text = string.Empty;
        inputFieldName.text = string.Empty;
        downloadResult.text = string.Empty;
        panelResult.SetActive(false);
    }
}
