/*
 * Shows a rotating set of image links. Start reads a newline-separated link file from
 * ServerUrlForLinks into LinksArray while, at the same time, it downloads each GameImagesURLs
 * entry into the matching GameImageArray slot, counting successes in imagesCont. After each image
 * pass, showIcons reveals IconObject only if there is at least one image and at least three links;
 * otherwise it retries both downloads. Once shown, ChangeGame1, 2 and 3 cycle every 4 seconds,
 * each showing one image and setting GenaricURL, the link that ShowGame opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class jsonParsing : MonoBehaviour
{
    public string ServerUrlForLinks = string.Empty;
    public string[] GameImagesURLs;
    public RawImage[] GameImageArray;
    public GameObject IconObject;
    private string Game1UrlWithoutInternet = string.Empty;
    private string Game2UrlWithoutInternet = string.Empty;
    private string Game3UrlWithoutInternet = string.Empty;
    private string Game4UrlWithoutInternet = string.Empty;
    private string Game5UrlWithoutInternet = string.Empty;

    private string GenaricURL;

    List<string> LinksArray = new List<string>();

    /// <summary>
    /// Counts every successful image download and is never reset, so images that succeed again on a
    /// retry add to the total.
    /// </summary>
    int imagesCont = 0;

    bool iconflag;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("start from json parsing");
        // Both coroutines start together, so images may finish before LinksArray is filled;
        // showIcons then waits for the links as well.
        StartCoroutine(ReadDataFromURLForTextFile());
        DownloadImagesHandler();
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator ReadDataFromURL()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return null;
        }
        WWW www = new WWW(ServerUrlForLinks);

        Debug.Log("Download File Data process");
        yield return www;

        if (string.IsNullOrEmpty(www.text))
        {
            Debug.Log("Download failed");
        }
        else
        {
            Debug.Log("File Read Successfully from server");
            Credentials getlinksfromserver = JsonUtility.FromJson<Credentials>(www.text);
            Debug.Log("Url1 from server is" + getlinksfromserver.Gameurl1);
            Debug.Log("Url2 from server is" + getlinksfromserver.Gameurl2);
            Debug.Log("Url3 from server is" + getlinksfromserver.Gameurl3);
            Game1UrlWithoutInternet = getlinksfromserver.Gameurl1;
            Game2UrlWithoutInternet = getlinksfromserver.Gameurl2;
            Game3UrlWithoutInternet = getlinksfromserver.Gameurl3;
        }

    }

    IEnumerator ReadDataFromURLForTextFile()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return null;
        }
        WWW www = new WWW(ServerUrlForLinks);

        Debug.Log("Download File Data process");
        yield return www;

        if (string.IsNullOrEmpty(www.text))
        {
            Debug.Log("Download failed");
        }
        else
        {
            Debug.Log("File Read Successfully from server");
            // Line i of the text file is the store link for icon i; with '\n' splitting, a
            // trailing newline adds an empty last entry. A retry replaces the earlier list.
            string[] myStringArray = (www.text).Replace("\r", string.Empty).Split('\n');
            LinksArray.Clear();
            for (int i = 0; i < myStringArray.Length; i++)
            {
                LinksArray.Add(myStringArray[i]);
            }
        }

    }

    public void DownloadImagesHandler()
    {
        StartCoroutine(DownloadImages());
    }

    IEnumerator DownloadImages()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("internet is not available for images downloading");
            yield return null;
        }
        // GameImageArray needs at least as many elements as GameImagesURLs, since slot i receives
        // image i.
        for (int i = 0; i < GameImagesURLs.Length; i++)
        {
            WWW www = new WWW(GameImagesURLs[i]);
            Debug.Log("Download image process");
            yield return www;

            if (string.IsNullOrEmpty(www.text))
            {
                Debug.Log("Download failed");
            }
            else
            {
                Debug.Log("Download Succeed");
                imagesCont++;
                Texture2D t = www.texture;
                GameImageArray[i].texture = t;
            }
        }
        // Runs even when every download failed; showIcons then decides whether to show the icons
        // or retry.
        showIcons();
    }

    public void showIcons()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // With no image or fewer than three links yet, reads the link file again now and the
            // images in 10 seconds; that download then checks again.
            if (imagesCont <= 0 || LinksArray.Count < 3)
            {
                StartCoroutine(ReadDataFromURLForTextFile());
                // Invoked by name, so renaming DownloadImagesHandler breaks the retry without a
                // compile error.
                Invoke("DownloadImagesHandler", 10);
            }
            else
            {
                Debug.Log("show icon");
                IconObject.gameObject.SetActive(true);
                ChangeGame1();
            }
        }
        else
        {
            // Offline, the icons appear only if an earlier pass already filled the images and the
            // links; no retry is scheduled here.
            if (imagesCont > 0 && LinksArray.Count >= 3)
            {
                Debug.Log("net not available but images are downloaded");
                IconObject.gameObject.SetActive(true);
                ChangeGame1();
            }
            else
            {
                Debug.Log("net not available and iamges not downloaded");
            }
        }
    }

    public void HideIcons()
    {
        // Hides the icons when online or when any image has downloaded.
        if (Application.internetReachability != NetworkReachability.NotReachable || imagesCont > 0)
        {
            IconObject.gameObject.SetActive(false);
        }
    }

    public void ShowGame()
    {
        Debug.Log("GenaricURL" + GenaricURL);
        // GenaricURL is set only by the ChangeGame methods, so this opens the link whose image is
        // currently on screen.
        Application.OpenURL(GenaricURL);
    }

    /// <summary>
    /// Starts a three-step loop: each step shows image i, sets LinksArray[i] and invokes the next
    /// step by name 4 s later. Example: image 0 shows at t=0, image 1 at t=4, image 2 at t=8, and
    /// image 0 again at t=12.
    /// </summary>
    void ChangeGame1()
    {
        Debug.Log("ChangeGame1");
        GenaricURL = LinksArray[0];
        EnableDisableImages(0);
        Invoke("ChangeGame2", 4);
    }

    void ChangeGame2()
    {
        Debug.Log("ChangeGame2");
        GenaricURL = LinksArray[1];
        EnableDisableImages(1);
        Invoke("ChangeGame3", 4);
    }

    void ChangeGame3()
    {
        Debug.Log("ChangeGame3");
        GenaricURL = LinksArray[2];
        EnableDisableImages(2);
        Invoke("ChangeGame1", 4);
    }

    void ChangeGame4()
    {
        Debug.Log("ChangeGame4");
        GenaricURL = LinksArray[3];
        EnableDisableImages(3);
        Invoke("ChangeGame5", 4);
    }

    void ChangeGame5()
    {
        Debug.Log("ChangeGame5");
        GenaricURL = LinksArray[4];
        EnableDisableImages(4);
        Invoke("ChangeGame1", 4);
    }

    /// <summary>
    /// Activates only the image at EnableIndex and deactivates every other one; an index outside
    /// the array hides them all.
    /// </summary>
    void EnableDisableImages(int EnableIndex)
    {
        for (int i = 0; i < GameImageArray.Length; i++)
        {
            if (i == EnableIndex)
            {
                GameImageArray[i].gameObject.SetActive(true);
            }
            else
            {
                GameImageArray[i].gameObject.SetActive(false);
            }
        }
    }
}
/// <summary>
/// Shape of a JSON reply that JsonUtility.FromJson fills by matching these field names.
/// </summary>
[Serializable]
public class Credentials
{
    public string Gameurl1;
    public string Gameurl2;
    public string Gameurl3;
}

[Serializable]
public class ImagesCredentials
{
    public string GameImagesurl1;
    public string GameImagesurl2;
    public string GameImagesurl3;
    public string GameImagesurl4;
    public string GameImagesurl5;
}
