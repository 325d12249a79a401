/*
 * Runs one level. Awake enables the jeep that matches the menu's chosen car, and Start sets the
 * countdown length from MyGameMenu.Level. Update ticks the countdown down and shows it as minutes
 * and seconds. When time runs out, the fail panel opens; GameCompletePanel is the success path and
 * stops the timer. Pause, fail and resume set Time.timeScale and AudioListener.pause, and Next
 * raises the static isnext flag that the menu reads on load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class MyGamePlay : MonoBehaviour
{
    public GameObject GamePause;
    public GameObject GameFailed;
    public GameObject GameComplete;
    public GameObject HUD;
    public GameObject controls;
    public Text text;

    public static bool isnext;

    /// <summary>
    /// Seconds remaining; levels 1 to 15 replace this default of 100, and any other level keeps it.
    /// </summary>
    public float timer = 100;
    public static MyGamePlay instance;
    public List<GameObject> jeeps;
    public GameObject veh;
    public GameObject rcccam;
    private void Awake()
    {
        // The jeeps list needs at least CurrentCar + 1 entries.
        jeeps[MyGameMenu.CurrentCar].SetActive(true);
        veh = jeeps[MyGameMenu.CurrentCar];

       
        _ads_manager.Instance.hideBanner();
    }

    void Start()
    {
        instance = this;

        if(MyGameMenu.Level==1)
        {timer = 60;
        }
        if (MyGameMenu.Level == 2)
        {timer = 60;
        }
        if (MyGameMenu.Level == 3)
        { timer = 75;
        }
        if (MyGameMenu.Level == 4)
        { timer = 76;
        }
        if (MyGameMenu.Level == 5)
        { timer = 120;
        }
        if (MyGameMenu.Level == 6)
        { timer = 90;
        }
        if (MyGameMenu.Level == 7)
        { timer = 150;
        }
        if (MyGameMenu.Level == 8)
        { timer = 90;
        }
        if (MyGameMenu.Level == 9)
        { timer = 120;
        }
        if (MyGameMenu.Level == 10)
        { timer = 60;
        }
        if (MyGameMenu.Level == 11)
        { timer = 120;
        }
        if (MyGameMenu.Level == 12)
        { timer = 120;
        }
        if (MyGameMenu.Level == 13)
        { timer = 75;
        }
        if (MyGameMenu.Level == 14)
        { timer = 85;
        }
        if (MyGameMenu.Level == 15)
        { timer = 150;
        }

        
        // Cleared so that a later return to the menu opens on the main panel unless Next raises it
        // again.
        isnext = false;
    }

    private void Update()
    {
        if (timer >= 0)
        {
            timer -= Time.deltaTime;

            // For example timer 75.4 gives minutes 1 and seconds 15, shown as "01:15 sec"; below zero
            // it shows "00:00 sec".
            float minutes = Mathf.FloorToInt(Mathf.Max(timer, 0) / 60);
            float seconds = Mathf.FloorToInt(Mathf.Max(timer, 0) - minutes * 60);

            text.text = string.Format("{0:00}:{1:00}",minutes,seconds)+" sec";
            
            // Fires about 0.75 s of scaled time later; GameFailPanel checks activeSelf, so a
            // second call does not redo its work.
            if (timer <= 0)
            {
                Invoke("GameFailPanel", 0.75f);

            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause();
        }
    }

    
    public void pause()
    {
        print("PauseAds");
        HUD.SetActive(false);
        GamePause.SetActive(true);
        AudioListener.pause = true;
        _ads_manager.Instance._show_admob_interstitial_Ad();

        _ads_manager.Instance.bannerTestShowTopRight();
        // With timeScale at 0, Time.deltaTime is 0, so the countdown in Update stops until Resume
        // or Restart sets it back to 1.
        Time.timeScale = 0;

    }
    public void Restart()
    {
        // timeScale is reset before the reload because it persists into the reloaded scene.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        AudioListener.pause = false;
        _ads_manager.Instance.hideBanner();
    }
    public void Resume()
    {
        Time.timeScale = 1;
        HUD.SetActive(true);
        GamePause.SetActive(false);
        // Undoes pause's mute, unless the player muted the sound in the menu.
        AudioListener.pause = PlayerPrefs.GetInt("sound") == 2;
        _ads_manager.Instance.hideBanner();
    }
    public void Home()
    {
        Application.LoadLevel(1);
       
    }

    public void contanimation()
    {
        controls.SetActive(true);
    }

    public void Next()
    {
        // Read by MyGameMenu.Start to open straight onto the level panel.
        isnext = true;
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }
    public void GameCompletePanel()
    {
        AudioListener.pause = true;
        HUD.SetActive(false);
        GameComplete.SetActive(true);
        // Stops the countdown, so the fail panel can't open over the completed level.
        timer = -1;

    }
    void Failedad()
    {
        _ads_manager.Instance._show_admob_interstitial_Ad();

        _ads_manager.Instance.bannerTestShowTopRight();
        // Runs 0.2 s after the fail panel opens and freezes the game from then on.
        Time.timeScale = 0;
    }
    public void GameFailPanel()
    {
        if (!GameFailed.activeSelf)
        {
            AudioListener.pause = true;
            HUD.SetActive(false);

            Invoke("Failedad", 0.2f);

            

            GameFailed.SetActive(true);
        }
    }
}
