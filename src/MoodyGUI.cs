/*
 * Handles the main-menu buttons: play loads scene 2, rate and more open store pages, share only
 * plays the click sound, and quit shows an ad before quitting. Start hides the remove-ads button
 * when the removeAds preference is 1, and the quit panel and quit button show an ad only while
 * that preference is 0. OnGUI covers the screen with the loading texture while showLoading is
 * true.
 */
using UnityEngine;

public class MoodyGUI : MonoBehaviour
{
    public bool ismainmenu;
    public AudioClip audioBtn;
    public Texture texLoading;
    public bool showLoading;
    public GameObject quitpanel, removeAds;
    void Start()
    {
        if (PlayerPrefs.GetInt("removeAds") == 1)
        {
            removeAds.SetActive(false);
        }

        showLoading = false;
    }
    void Update()
    {

    }

    public void showquit()
    {
        quitpanel.SetActive(true);
        if (PlayerPrefs.GetInt("removeAds") == 0)
        {
            AdsManager.Instance.ShowStartApp();
        }
    }

    public void hidequit()
    {
        quitpanel.SetActive(false);
    }


    public void PlayBtn()
    {
        Application.LoadLevel(2);
        // PlayClipAtPoint plays the click at the main camera position through a temporary audio
        // source.
        AudioSource.PlayClipAtPoint(audioBtn, Camera.main.transform.position);
    }

    public void RateBtn()
    {
        AudioSource.PlayClipAtPoint(audioBtn, Camera.main.transform.position);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.swim.simulation.deepseadive");
    }

    public void ShareBtn()
    {
        AudioSource.PlayClipAtPoint(audioBtn, Camera.main.transform.position);
    }

    public void MoreBtn()
    {
        AudioSource.PlayClipAtPoint(audioBtn, Camera.main.transform.position);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

    }
    public void QuitBtn()
    {

        AudioSource.PlayClipAtPoint(audioBtn, Camera.main.transform.position);
        if (PlayerPrefs.GetInt("removeAds") == 0)
        {
            AdsManager.Instance.ShowStartApp();

        }
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }



    public void OnGUI()
    {
        if (showLoading)
        {
            GUI.DrawTexture(new Rect(Screen.width * 0, Screen.height * 0,
              Screen.width * 1f, Screen.height * 1f), texLoading);
        }
    }
}
