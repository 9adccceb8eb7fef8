/*
 * Fetches a line-based text file from serverlink at start and picks one of two store links and one
 * of two images, depending on whether the file's first line equals this app's identifier. It then
 * downloads the chosen image into ChartboostImage and shows the ChartboostBg panel once, after
 * that first image attempt. The link is kept in GameURL and the choice in
 * firstChartboostImageFlag; both are set before the image download reads them. GoToPlayStore and
 * CloseChartBoost both hide the panel, and GoToPlayStore also opens GameURL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ChartboostManager : MonoBehaviour
{
    public string ChartboostImageLink;
    public string ChartboostSecondImageLink;

    public RawImage ChartboostImage;

    public string serverlink = string.Empty;
    /// <summary>
    /// True picks ChartboostImageLink and false picks ChartboostSecondImageLink; it starts true, so
    /// an image download made before the link file is read uses the first image.
    /// </summary>
    bool firstChartboostImageFlag = true;

    private string GameURL;

    public GameObject ChartboostBg;
    List<string> LinksArray = new List<string>();

    /// <summary>
    /// Turns true only after a non-empty image response and is never reset, so later shows reuse
    /// the texture already assigned.
    /// </summary>
    bool isImageDownloaded;
    int cont = 0;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(ReadDataFromURLFile());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Online with an image, it shows the panel. Online without one, it starts another image
    /// download, which after the first attempt does not show the panel itself, so this must be
    /// called again once it finishes.
    /// </summary>
    public void showchartBoost()
    {
        Debug.Log("show chartboost");

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (isImageDownloaded)
            {
                ChartboostBg.gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("Image is not downloaded");
                StartCoroutine(DownloadChartBoostImage());
            }
        }
        else
        {
            Debug.Log("internet is not available");
        }

    }
    IEnumerator ReadDataFromURL()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return null;
        }
        WWW www = new WWW(serverlink);

        Debug.Log("Download File Data process");
        yield return www;

        if (string.IsNullOrEmpty(www.text))
        {
            Debug.Log("Download failed");
        }
        else
        {
            Debug.Log("File Read Successfully from server");
            ChartBoostCredentials chartBoostCredentials = JsonUtility.FromJson<ChartBoostCredentials>(www.text);
            Debug.Log("Application bundle id " + Application.identifier + " ");
            string phonegameid = Application.identifier + string.Empty;
            Debug.Log("Server bundle id " + chartBoostCredentials.FirstGameBundleID);
            if (String.Compare(chartBoostCredentials.FirstGameBundleID, phonegameid) == 0)
            {
                Debug.Log("Both ids are same");
                GameURL = chartBoostCredentials.Gameurl2;
                firstChartboostImageFlag = false;
            }
            else
            {
                Debug.Log("Both ids are different");
                GameURL = chartBoostCredentials.Gameurl1;
                firstChartboostImageFlag = true;
            }
            Debug.Log("Chartboost url " + GameURL);
            StartCoroutine(DownloadChartBoostImage());
        }

    }
    IEnumerator ReadDataFromURLFile()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("internet is not available for images downloading");
            yield return null;
        }
        WWW www = new WWW(serverlink);

        Debug.Log("Download File Data process");
        yield return www;

        if (string.IsNullOrEmpty(www.text))
        {
            Debug.Log("Download failed");
        }
        else
        {
            Debug.Log("File Read Successfully from server");
            // '\r' from CRLF files is dropped, so the id comparison and the opened URLs don't carry it.
            string[] myStringArray = (www.text).Replace("\r", string.Empty).Split('\n');
            for (int i = 0; i < myStringArray.Length; i++)
            {
                LinksArray.Add(myStringArray[i]);
            }
            string phonegameid = Application.identifier + string.Empty;
            // Example: the text "id.a\nlinkA\nlinkB" becomes ["id.a","linkA","linkB"]; if
            // Application.identifier is "id.a", GameURL is linkB and the second image is used,
            // otherwise GameURL is linkA and the first image is used.
            if (String.Compare(LinksArray[0], phonegameid) == 0)
            {
                Debug.Log("Both ids are same");
                GameURL = LinksArray[2];
                firstChartboostImageFlag = false;
            }
            else
            {
                Debug.Log("Both ids are different");
                GameURL = LinksArray[1];
                firstChartboostImageFlag = true;
            }
            Debug.Log("Chartboost url " + GameURL);
            StartCoroutine(DownloadChartBoostImage());
        }
       
    }

    IEnumerator DownloadChartBoostImage()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("internet is not available for images downloading");
            yield return null;
        }
        WWW www;
        if (firstChartboostImageFlag)
        {
            www = new WWW(ChartboostImageLink);
        }
        else
        {
            www = new WWW(ChartboostSecondImageLink);
        }
        Debug.Log("Download image process");
        yield return www;

        // Success is judged only by non-empty response text; the texture is then taken from the
        // same response.
        if (string.IsNullOrEmpty(www.text))
        {
            Debug.Log("Download failed");
        }
        else
        {
            Debug.Log("Download Succeed");
            Texture2D t = www.texture;
            ChartboostImage.texture = t;
            isImageDownloaded = true;
        }
        // cont rises on a failed first attempt too, so a failure uses up the automatic show, and
        // the retry that showchartBoost starts will not show the panel by itself.
        if (cont == 0)
        {
            cont++;
            showchartBoost(); //show the chartboost after initial download only once when the game launched.
        }
    }


    /// <summary>
    /// GameURL is set only once the link file has been read; the panel is hidden before the link
    /// opens.
    /// </summary>
    public void GoToPlayStore()
    {
        ChartboostBg.gameObject.SetActive(false);
        Application.OpenURL(GameURL);
    }

    public void CloseChartBoost()
    {
        ChartboostBg.gameObject.SetActive(false);
    }

}
/// <summary>
/// Shape of a JSON reply that JsonUtility.FromJson fills by matching these field names.
/// </summary>
[Serializable]
public class ChartBoostCredentials
{
    public string FirstGameBundleID;
    public string Gameurl1;
    public string Gameurl2;
}
