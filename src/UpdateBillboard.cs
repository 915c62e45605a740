using UnityEngine;
using System.Collections;

/// <summary>
/// Puts the image downloaded from url onto this object's renderer as its main texture.
/// </summary>
[System.Serializable]
public class UpdateBillboard : MonoBehaviour
{

    // Image URL
    public string url = "http://billboard.example/cl/CrashedLanderNews.jpg";

#region update the Image
    public virtual void Start()
    {
        // this tells the game to start downloading the image after 5 seconds
        Invoke("UpdateImage", 5);
    }

    public virtual IEnumerator UpdateImage()
    {

        // This gets the image from the url
        WWW www = new WWW(url);

        // This waits for it to be downloaded
        yield return www;

        renderer.material.mainTexture = www.texture;
    }
#endregion

}
