/*
 * Runs the third-person round: it keeps score against gamecontroller.enemy_total, counts down a
 * timer, decides win or loss, and drives the joystick, depth readout, pause panel and end-of-round
 * ads. Play starts from the instruction screens: nextimage swaps to the objective image, and
 * objective hides the panel, starts the timer coroutine and sets hideme, which lets the joystick
 * and score badge appear. Update then checks loss and win every frame and publishes the result
 * through the static flags of MoodyControlsFPS, whose GUI hides its buttons on them. Pause and
 * resume handlers keep Time.timeScale and the ispaused and isPauseTPS flags in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoodyControlsTPS : MonoBehaviour
{
    public static bool pauseme;
    public GameObject gameplayebuttons;
    public static bool hideme;
    bool iwon;
    public static bool ispaused;
    public int totaltime;
    public GameObject sniper;
    public int timeinsecond;
    public GUISkin guiSkin;
    public GameObject objectivepanel;
    public UnityEngine.UI.Text timertext;
    public bool showAdOnceHZ;
    public static bool isPauseTPS, isJump, isCrouch;
    public GameObject wonpanel, loosepanel;
    public UnityEngine.UI.Text depthText;
    public UnityEngine.UI.Slider depthSlider;
    public Texture2D fishScoreBG;

    public GameObject gamePanel, pausePanel;
    public GameObject playerDiver;
    public GameObject depthSliderGO;
    public GameObject joyStickControl;
    public GameObject next, ok, instruction, objectiveimage;
    /// <summary>
    /// Cleared after the first end-of-round ad, so the win and loss branches, which both run every
    /// frame, trigger at most one ad per scene.
    /// </summary>
    bool endAdPending = true;
    private void Start()
    {
        hideme = false;
        // The score lives in PlayerPrefs and is zeroed whenever the scene starts, so the win check
        // does not see an earlier round's total.
        PlayerPrefs.SetInt("TotalScore", 0);
        endAdPending = true;
        timertext.text = timeinsecond.ToString();
        showAdOnceHZ = false;
        isPauseTPS = false;
        ispaused = false;
        isJump = false;
        isCrouch = false;
    }

    private void Update()
    {
        // Recomputed every frame: the joystick image is on only after the objective is dismissed
        // and while not paused, lost, won or with hidemeon set.
        if (hideme == true && ispaused == false && moveme.isloose == false &&
            iwon == false && CameraManager.hidemeon == false)
        {
            joyStickControl.GetComponent<UnityEngine.UI.Image>().enabled = true;
        }
        else
        {
            joyStickControl.GetComponent<UnityEngine.UI.Image>().enabled = false;
        }

        // Loss is either the moveme flag or the timer reaching 0 before a win; e.g. with
        // timeinsecond at 1 the coroutine decrements to 0 and the next Update shows the lose
        // panel.
        if (moveme.isloose == true || (timeinsecond <= 0 && iwon == false))
        {
            sniper.SetActive(false);
            loosepanel.SetActive(true);
            MoodyControlsFPS.isloose = true;
            if (endAdPending == true)
            {
                if (PlayerPrefs.GetInt("removeAds") == 0)
                {
                    AdsManager.Instance.ShowHeyzappAmob();

                }

                endAdPending = false;
            }
            gamePanel.SetActive(false);
            joyStickControl.GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
        // Win comes when the stored score reaches the enemy total; the block keeps running every
        // frame after the win and rewrites the same values.
        if (PlayerPrefs.GetInt("TotalScore") >= gamecontroller.enemy_total)
        {

            // Each scene index from 3 to 11 stores a locker value one lower, e.g. scene 5 stores
            // 4; other scene indexes leave locker unchanged.
            if (Application.loadedLevel == 3)
            {
                PlayerPrefs.SetInt("locker", 2);
            }
            if (Application.loadedLevel == 4)
            {
                PlayerPrefs.SetInt("locker", 3);
            }
            if (Application.loadedLevel == 5)
            {
                PlayerPrefs.SetInt("locker", 4);
            }
            if (Application.loadedLevel == 6)
            {
                PlayerPrefs.SetInt("locker", 5);
            }
            if (Application.loadedLevel == 7)
            {
                PlayerPrefs.SetInt("locker", 6);
            }
            if (Application.loadedLevel == 8)
            {
                PlayerPrefs.SetInt("locker", 7);
            }
            if (Application.loadedLevel == 9)
            {
                PlayerPrefs.SetInt("locker", 8);
            }
            if (Application.loadedLevel == 10)
            {
                PlayerPrefs.SetInt("locker", 9);
            }
            if (Application.loadedLevel == 11)
            {
                PlayerPrefs.SetInt("locker", 10);
            }

            if (endAdPending == true)
            {
                if (PlayerPrefs.GetInt("removeAds") == 0)
                {
                    AdsManager.Instance.ShowHeyzappAmob();

                }

                endAdPending = false;
            }
            gamePanel.SetActive(false);
            joyStickControl.GetComponent<UnityEngine.UI.Image>().enabled = false;
            MoodyControlsFPS.iswon = true;
            iwon = true;
            sniper.SetActive(false);
            wonpanel.SetActive(true);

        }

        pauseme = ispaused;

        // The depth slider is hidden at or above y 0 and whenever either control scheme is paused;
        // nothing in this method turns it back on.
        if (playerDiver.transform.position.y >= 0 ||
            isPauseTPS == true || MoodyControlsFPS.isPauseFPS == true)
        {
            depthSliderGO.SetActive(false);
        }

        if (depthSliderGO.activeSelf && depthSlider.isActiveAndEnabled)
        {
            depthSlider.value = playerDiver.transform.position.y;
        }

        // Depth shown is the slider value rounded to two places times -3, e.g. y -2.5 gives 7.5
        // ft.; any value above -1 shows 0 ft.
        if (depthSlider.value <= -1)
        {
            depthText.text = (System.Math.Round(depthSlider.value, 2) * (-3)).ToString() + " ft.";

        }
        else
        {
            depthText.text = "0 ft.";
        }

    }

    public void CrouchPressDown()
    {
        isCrouch = true;
    }

    public void CrouchPressUp()
    {
        isCrouch = false;
    }

    public void JumpPressDown()
    {
        isJump = true;

    }
    public void JumpPressUp()
    {
        isJump = false;

    }
    public void HomePressed()
    {
        // Normal time is restored before leaving, since the pause button may have set it to 0 and
        // the scale carries over into the loaded scene.
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }
    public void RestartPressed()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void ResumePressed()
    {
        ispaused = false;
        Time.timeScale = 1;
        gamePanel.SetActive(true);
        pausePanel.SetActive(false);
        joyStickControl.GetComponent<UnityEngine.UI.Image>().enabled = true;
        isPauseTPS = false;
    }
    /// <summary>
    /// Sets ispaused before the ad and isPauseTPS with a time scale of 0 after it, which stops the
    /// timer and hides the joystick; ResumePressed undoes each of these.
    /// </summary>
    public void PauseBtn()
    {
        ispaused = true;
        if (PlayerPrefs.GetInt("removeAds") == 0)
        {
            AdsManager.Instance.ShowUnityAdd();

        }

        pausePanel.SetActive(true);
        gamePanel.SetActive(false);
        joyStickControl.GetComponent<UnityEngine.UI.Image>().enabled = false;
        isPauseTPS = true;
        Time.timeScale = 0;

    }


    public void OnGUI()
    {
        GUI.skin = guiSkin;

        // Font size follows screen height with integer division, e.g. 1080 pixels gives 63.
        guiSkin.customStyles[1].fontSize = Screen.height / 17;
        // The score badge shows only during live play after the objective has been dismissed.
        if (isPauseTPS == false && MoodyControlsFPS.isPauseFPS == false &&
        MoodyControlsFPS.iswon == false && MoodyControlsFPS.isloose == false && hideme == true)
        {
            GUI.DrawTexture(
             new Rect(Screen.width * 0.425f, Screen.height * 0.15f,
            Screen.width * 0.175f, Screen.height * 0.1f)
             , fishScoreBG);

            GUI.Label(new Rect(Screen.width * 0.515f, Screen.height * 0.165f,
          Screen.width * 0.1f, Screen.height * 0.05f)
          , PlayerPrefs.GetInt("TotalScore").ToString(), guiSkin.customStyles[1]);

        }


    }

    public void objective()
    {
        objectivepanel.SetActive(false);
        // Starting the timer here keeps the countdown from running while the instruction and
        // objective screens are up.
        StartCoroutine(timer());
        hideme = true;

    }

    public void nextimage()
    {
        if (PlayerPrefs.GetInt("removeAds") == 0)
        {
            AdsManager.Instance.ShowStartApp();
        }
        next.SetActive(false);
        instruction.SetActive(false);
        ok.SetActive(true);
        objectiveimage.SetActive(true);
    }

    /// <summary>
    /// Displays, waits one scaled second, then decrements, so from 3 the text shows 3, 2, 1, 0 and
    /// the loop ends at -1; while ispaused is set the value is held but the loop keeps waiting.
    /// </summary>
    IEnumerator timer()
    {
        while (timeinsecond >= 0)
        {

            timertext.text = timeinsecond.ToString();
            yield return new WaitForSeconds(1.0f);
            if (ispaused == false)
            {
                timeinsecond--;
            }
        }
    }

}
