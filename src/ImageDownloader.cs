using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ImageDownloader : MonoBehaviour
{
    public string currentURL;

    public void DownloadImage(string url)
    {
        StartCoroutine(Download(url));
    }

    private IEnumerator Download(string url)
    {
        // Each URL maps to one cache file in persistent data, named from a hash of the URL that
        // stays the same from run to run.
        string filename = url.Aggregate(0, (hash, c) => unchecked(hash * 31 + c)).ToString() + ".png";
        currentURL = url;
        Image img = GetComponent<Image>();

        // A cached copy is loaded from disk instead of being downloaded again.
        if (File.Exists(GetPath() + filename))
        {
            WWW cached = new WWW("file://" + GetPath() + filename);
            yield return cached;
            // A newer request on this image wins over a slower, older one.
            if (url != currentURL)
                yield break;
            // The sprite covers the whole texture, with its pivot at the centre.
            img.sprite = Sprite.Create(cached.texture, new Rect(0, 0, cached.texture.width, cached.texture.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            WWW www = new WWW(url);
            yield return www;
            // A failed download shows and caches nothing, so a later request tries again.
            if (www.error != null || url != currentURL)
                yield break;
            img.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            // Only freshly downloaded textures are written back, re-encoded as PNG.
            SaveTextureToFile(www.texture, filename);
        }

        // The image is revealed only after its sprite is set, through the animator when one is
        // present.
        if (GetComponent<UITransitionImageColorAnimator>() != null)
            GetComponent<UITransitionImageColorAnimator>().AnimateAppear(0f);
        else
            img.color = new Color(255, 255, 255, 255);

    }

    private string GetPath()
    {
        return Application.persistentDataPath + "/";
    }

    private void SaveTextureToFile(Texture2D texture, string fileName)
    {
        byte[] bytes = texture.EncodeToPNG();

        FileStream file = new FileStream(GetPath() + fileName, FileMode.Create);
        BinaryWriter binary = new BinaryWriter(file);
        binary.Write(bytes);
        file.Close();
    }
}
