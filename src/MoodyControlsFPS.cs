/*
 * Draws the first-person touch controls with immediate-mode GUI and routes presses to the gun, the
 * camera manager and the pause panels. While no win, loss or pause flag is set, each OnGUI pass
 * offers pause, camera, scope and fire buttons; once isPauseFPS is set, a full-screen backdrop
 * with resume, restart and main-menu buttons is drawn instead. The static flags are shared with
 * MoodyControlsTPS, which sets iswon and isloose, so Start must clear them before play. Awake
 * caches the GunHanddle that the scope and fire buttons call.
 */
using UnityEngine;

public class MoodyControlsFPS : MonoBehaviour
{
    public GameObject won;
    public static bool isgameplan = false;
    public bool iswonorloose;
    public Texture2D pauseBG;
    public Texture2D btnFire, btnScope, btnPause, btnCam;
    public Texture2D btnResume, btnRestart, btnMain;
    public static bool iswon;
    public static bool isloose;
    public static bool isPauseFPS;
    public static bool isZoomed;
    public GUISkin guiSkin;
    public GameObject depthSliderGO;
    GunHanddle gunHanddle;
    public Camera cam;
    public GameObject underSeaCloth;
    public GameObject pausepanel, gameplaypanel;


    private void Awake()
    {
        // The GunHanddle must sit on this same GameObject, since the scope and fire buttons call
        // it without a null check.
        gunHanddle = GetComponent<GunHanddle>();
    }

    /// <summary>
    /// Static flags outlive a scene reload, so they are cleared whenever the scene starts.
    /// </summary>
    private void Start()
    {
        isloose = false;
        iswon = false;
        isPauseFPS = false;
        isZoomed = false;
    }
    private void Update()
    {
    }
    void OnGUI()
    {
        GUI.skin = guiSkin;


        // Gameplay buttons are drawn only while the round is live; every Rect is a fraction of the
        // screen so the layout scales, e.g. on 1920x1080 the pause button starts at x 1680, y 216
        // and is about 259 by 146 pixels.
        if (isloose == false && iswon == false && isPauseFPS == false)
        {
            if (GUI.Button(new Rect(Screen.width * 0.875f, Screen.height * 0.2f,
            Screen.width * 0.135f, Screen.height * 0.135f), btnPause, guiSkin.customStyles[0]))
            {
                // Pausing switches the camera view, clears hidemeon and marks the third-person
                // side paused, which makes MoodyControlsTPS hide the joystick and hold its
                // countdown.
                CameraManager.instance.CamViewChange();
                CameraManager.hidemeon = false;
                MoodyControlsTPS.ispaused = true;
                MoodyControlsTPS.isPauseTPS = false;

                // A stored removeAds value of 0 means ads are still on; any other value skips the
                // ad.
                if (PlayerPrefs.GetInt("removeAds") == 0)
                {
                    AdsManager.Instance.ShowUnityAdd();
                }
                pausepanel.SetActive(true);
                gameplaypanel.SetActive(false);
                depthSliderGO.SetActive(false);
                // A time scale of 0 stops scaled time, so the scaled WaitForSeconds in the
                // third-person timer also stalls until it is set back to 1.
                Time.timeScale = 0;
            }
            if (GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.4f,
            Screen.width * 0.135f, Screen.height * 0.135f), btnCam, guiSkin.customStyles[0]))
            {
                CameraManager.instance.CamViewChange();
                CameraManager.hidemeon = false;
            }

            if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.75f,
            Screen.width * 0.15f, Screen.height * 0.15f), btnScope, guiSkin.customStyles[0]))
            {

                // The flag is flipped before Zoom runs, so the overlay check below already sees
                // the new zoom state.
                isZoomed = !isZoomed;
                gunHanddle.Zoom();

                // The underwater overlay shows only when underwater and not zoomed, so zooming in
                // underwater hides it.
                if (CameraUnderwater.isUnderWater && isZoomed == false)
                {
                    underSeaCloth.SetActive(true);
                }
                else
                {
                    underSeaCloth.SetActive(false);
                }
                // Far clip distance depends on whether the water trigger is active; outside water
                // neither branch runs and the camera keeps its current settings.
                if (CameraUnderwater.isUnderWater && CameraUnderwater.isTriggerWater == false)
                {
                    cam.farClipPlane = 400f;
                    cam.clearFlags = CameraClearFlags.Skybox;
                }
                else if (CameraUnderwater.isUnderWater && CameraUnderwater.isTriggerWater == true)
                {
                    cam.farClipPlane = 100f;
                }
            }
            if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.725f,
            Screen.width * 0.15f, Screen.height * 0.175f), btnFire, guiSkin.customStyles[0]))
            {
                gunHanddle.Shoot();
            }

        }
        if (isPauseFPS)
        {
            GUI.DrawTexture(
         new Rect(Screen.width * 0, Screen.height * 0,
        Screen.width * 1, Screen.height * 1)
         , pauseBG);

            if (GUI.Button(new Rect(Screen.width * 0.41f, Screen.height * 0.5f,
            Screen.width * 1.2f, Screen.height * 1.1f), btnResume, guiSkin.customStyles[1]))
            {
                Time.timeScale = 1;
                isPauseFPS = false;
            }
            if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.6f,
            Screen.width * 1.2f, Screen.height * 1.1f), btnRestart, guiSkin.customStyles[1]))
            {
                // Time scale is reset before loading because Time.timeScale persists across scene
                // loads, and the new scene would otherwise start frozen.
                Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevel);
            }
            if (GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.6f,
            Screen.width * 1.2f, Screen.height * 1.1f), btnMain, guiSkin.customStyles[1]))
            {
                Time.timeScale = 1;
                Application.LoadLevel(0);
            }



        }
    }

}
