/*
 * Drives the menu scene. It switches which UI panel is active, lets the player cycle through four
 * cars, buys cars 1 to 3 with coins and starts a level. Coins, unlocks, the chosen car and the
 * mute setting live in PlayerPrefs under "totalcoins", "unlock1" to "unlock3", "bike" and "sound".
 * The static Level and CurrentCar fields carry the player's choice into the gameplay scene. Update
 * redraws the coin count and reapplies the stored mute state every frame, so any method that
 * writes "sound" takes effect by the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class MyGameMenu : MonoBehaviour
{
   /// <summary>
   /// Stores "sound" as 2 for muted and 3 for unmuted; Update applies it each frame.
   /// </summary>
   public void mainMenuFunction(string param)
    {
        // Any other param leaves everything unchanged; the button swap done here is the same one
        // Update would make on the next frame for the stored value.
        switch (param)
        {
            case "soundon":
                PlayerPrefs.SetInt("sound", 2);
                AudioListener.pause = true;
                sBtns[0].SetActive(false);
                sBtns[1].SetActive(true);
                break;

            case "soundoff":
                PlayerPrefs.SetInt("sound", 3);
                AudioListener.pause = false;
                sBtns[0].SetActive(true);
                sBtns[1].SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Menu screens that Start, Update and MenuButtons turn on and off in pairs to move between
    /// them.
    /// </summary>
    public GameObject Mainpanel;
    public GameObject Selectionpanel;
    public GameObject Levelpanel;
    public GameObject Loadingpanel;
    public GameObject Quitpanel;
    public GameObject Privacypanel;
    
    public static string LevelName;
    /// <summary>
    /// Level number starting at 1, set by LevelSelection and read in the next scene by MyGamePlay
    /// for its countdown and by MyLevelToEnable to pick a child object.
    /// </summary>
    public static int Level;
    public GameObject[] Cars;
    /// <summary>
    /// Index into Cars, kept in 0 to 3 by Next and Previous; being static, it survives the scene
    /// load so MyGamePlay.Awake can enable the matching jeep.
    /// </summary>
    public static int CurrentCar;
    /// <summary>
    /// Price badge; its parent is the object hidden when the shown car is owned, and its first
    /// child's first child holds the price Text.
    /// </summary>
    public GameObject Lock;
    /// <summary>
    /// Opened by PurchasBike when coins fall short and closed by the "Crosstwo" button.
    /// </summary>
    public GameObject Nocoins;

    public Text coins;
    public static MyGameMenu instance;
    /// <summary>
    /// Two sound buttons: index 0 is shown while unmuted and index 1 while muted.
    /// </summary>
    public GameObject[] sBtns;
    
    private void Awake()
    {
        _ads_manager.Instance.bannerTestShowTopRight();
    }

    void Start()
    {
        
        // Time.timeScale persists across scene loads, and the gameplay pause and fail paths set it
        // to 0, so it is reset here.
        instance = this;
        Time.timeScale = 1.0f;
        coins.text = PlayerPrefs.GetInt("totalcoins").ToString("F0");
        // Set by MyGamePlay.Next and cleared again in MyGamePlay.Start, so the menu opens on the
        // level list only when returning from a finished level.
        if (MyGamePlay.isnext)
        {
            Mainpanel.SetActive(false);
            Selectionpanel.SetActive(false);
            Levelpanel.SetActive(true);
        }
    }

    private void Update()
    {
        coins.text = PlayerPrefs.GetInt("totalcoins").ToString();
       // A "sound" value of 0 (never set) or 3 counts as unmuted; 2 forces mute each frame, so the
       // toggle state survives scene reloads.
       if (PlayerPrefs.GetInt("sound",0)==0 || PlayerPrefs.GetInt("sound",0)==3)
        {
            AudioListener.pause = false;
            sBtns[0].SetActive(true);
            sBtns[1].SetActive(false);
        }
       else if (PlayerPrefs.GetInt("sound", 0) == 2)
        {
            AudioListener.pause = true;
            sBtns[0].SetActive(false);
            sBtns[1].SetActive(true);
        }
        // Escape swaps the main and quit panels in either direction; on any other panel it does
        // nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Mainpanel.activeSelf)
            {
                Mainpanel.SetActive(false);
                Quitpanel.SetActive(true);
              

                _ads_manager.Instance.bannerTestShowTopRight();

                _ads_manager.Instance._show_unity_Ad();
            }
            else if (Quitpanel.activeSelf)
            {
                Quitpanel.SetActive(false);
                Mainpanel.SetActive(true);

            }
        }
    }

    /// <summary>
    /// Invoke counts scaled time, which Start set to 1, so nat loads the gameplay scene about 5
    /// seconds after the loading panel appears.
    /// </summary>
    public void LevelSelection(int LevelNum)
    {
        Loadingpanel.SetActive(true);
        Level = LevelNum;
        Invoke("nat",5);

        _ads_manager.Instance._show_admob_interstitial_Ad();
        _ads_manager.Instance.bannerTestShowTopRight();
    }

    public void nat()
    {
        Application.LoadLevel("MyGamePlay");

    }
    public void watchrewarded()
    {
        _ads_manager.Instance._Show_unity_rewarded_Ad();
    }

    /// <summary>
    /// Dispatches on the string passed by UI buttons; the names are distinct, so at most one block
    /// runs, and an unknown name does nothing.
    /// </summary>
    public void MenuButtons(string name)
    {
        if(name =="play")
        {
            Selectionpanel.SetActive(true);
            Mainpanel.SetActive(false);
            // This block only hides the lock: car 0 is always free, and cars 1 to 3 count as free
            // once their "unlockN" key is 1.
            if (CurrentCar == 0)
            {
                Lock.transform.parent.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt("unlock1") == 1)
            {
                if (CurrentCar == 1)
                {
                    Lock.transform.parent.gameObject.SetActive(false);
                }
            }
            if (PlayerPrefs.GetInt("unlock2") == 1)
            {
                if (CurrentCar == 2)
                {
                    Lock.transform.parent.gameObject.SetActive(false);
                }
            }
            if (PlayerPrefs.GetInt("unlock3") == 1)
            {
                if (CurrentCar == 3)
                {
                    Lock.transform.parent.gameObject.SetActive(false);
                }
            }


        }

        if(name == "levelselection")
        {
            
            Selectionpanel.SetActive(false);
            Levelpanel.SetActive(true);

        }
        if (name == "carselectionback")
        {
            Mainpanel.SetActive(true);
            Selectionpanel.SetActive(false);

        }
        if (name == "levelsback")
        {
            Levelpanel.SetActive(false);
            Selectionpanel.SetActive(true);

            _ads_manager.Instance._show_admob_interstitial_Ad();
            _ads_manager.Instance.bannerTestShowTopRight();
        }

        if (name == "rateus")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.fi.mega.ramp.car.stunts.racing.drving.extreme.asphalt.free3D.gamespeed.app");
        }
        if (name == "more")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.fi.mega.ramp.car.stunts.racing.drving.extreme.asphalt.free3D.gamespeed.app");

        }
        if (name == "privacylink")
        {
            Application.OpenURL("https://studio-policies.example/2018/11/games-privacy-policy.html");

        }
        if (name == "quit")
        {
            Mainpanel.SetActive(false);
            Quitpanel.SetActive(true);

          
            _ads_manager.Instance.bannerTestShowTopRight();

            _ads_manager.Instance._show_unity_Ad();
        }
        if (name == "privacy")
        {
            Mainpanel.SetActive(false);
            Quitpanel.SetActive(false);
            Privacypanel.SetActive(true);

            _ads_manager.Instance._show_admob_interstitial_Ad();
            _ads_manager.Instance.bannerTestShowTopRight();
        }

        if(name =="OKprivacy")
        {
            Mainpanel.SetActive(true);
            Privacypanel.SetActive(false);
        }
        // Application.Quit has no effect when running in the editor.
        if(name=="yes")
        {
            Application.Quit();
        }
        if (name == "no")
        {
            Mainpanel.SetActive(true);
            Quitpanel.SetActive(false);
        }

        // Returns to the main panel from either the quit or the privacy panel.
        if (name == "cross")
        {
            Mainpanel.SetActive(true);
            Quitpanel.SetActive(false);
            Privacypanel.SetActive(false);
        }
        if (name == "Crosstwo")
        {
            Selectionpanel.SetActive(true);
            Nocoins.SetActive(false);
        }
        if(name=="sound")
        {
            // GameObject.Find returns null when no active object is named "Sound", which makes
            // this line throw; a checked toggle stores 2 (mute) and an unchecked one stores 3.
            bool click = GameObject.Find("Sound").GetComponent<Toggle>().isOn;
            if(click)
            {
                PlayerPrefs.SetInt("sound", 2);
            }
           if(click==false)
            {
                PlayerPrefs.SetInt("sound", 3);
            }
        }
    }

    public void loadlevels()
    {
        // Loads the scene whose build index follows the current one.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    

    /// <summary>
    /// Moves to the next car and wraps from 3 back to 0, shows only that car, and saves its index
    /// under "bike".
    /// </summary>
    public void Next()
    {
        CurrentCar++;
        if (CurrentCar > 3)
        {
            CurrentCar = 0;
        }
        foreach (GameObject Car in Cars)
        {
            Car.SetActive(false);
        }
        Cars[CurrentCar].SetActive(true);
        PlayerPrefs.SetInt("bike", CurrentCar);
        // The price is the index times 3000, so car 2 shows 6000, which matches the amount
        // PurchasBike charges for it.
        int bikeprice = CurrentCar * 3000;
        Lock.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = bikeprice.ToString();

        // Car 0 never shows the lock; for cars 1 to 3 the lock shows unless the matching "unlockN"
        // key is 1.
        if (CurrentCar == 0)
        {
            Lock.transform.parent.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("unlock1") == 1)
        {
            if (CurrentCar == 1)
            {
                Lock.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (CurrentCar == 1)
        {
            Lock.transform.parent.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("unlock2") == 1)
        {
            if (CurrentCar == 2)
            {
                Lock.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (CurrentCar == 2)
        {
            Lock.transform.parent.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("unlock3") == 1)
        {
            if (CurrentCar == 3)
            {
                Lock.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (CurrentCar == 3)
        {
            Lock.transform.parent.gameObject.SetActive(true);
        }



    }

    /// <summary>
    /// Mirrors Next in the other direction, wrapping from 0 to 3; here the price text gets a " $"
    /// suffix.
    /// </summary>
    public void Previous()
    {
        CurrentCar--;
        if (CurrentCar < 0)
        {
            CurrentCar = 3;
        }
        foreach (GameObject Car in Cars)
        {
            Car.SetActive(false);
        }
        Cars[CurrentCar].SetActive(true);
        PlayerPrefs.SetInt("bike", CurrentCar);
        int bikeprice = CurrentCar * 3000;
        Lock.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = bikeprice.ToString() + " $";

        if (CurrentCar == 0)
        {
            Lock.transform.parent.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("unlock1") == 1)
        {
            if (CurrentCar == 1)
            {
                Lock.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (CurrentCar == 1)
        {
            Lock.transform.parent.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("unlock2") == 1)
        {
            if (CurrentCar == 2)
            {
                Lock.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (CurrentCar == 2)
        {
            Lock.transform.parent.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("unlock3") == 1)
        {
            if (CurrentCar == 3)
            {
                Lock.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (CurrentCar == 3)
        {
            Lock.transform.parent.gameObject.SetActive(true);
        }



    }



    /// <summary>
    /// Charges 3000 times CurrentCar; for example, car 3 with 10000 coins leaves 1000 and sets
    /// "unlock3". Too few coins opens Nocoins, and car 0 passes through without any charge.
    /// </summary>
    public void PurchasBike()
    {
        if (CurrentCar == 1)
        {
            if (PlayerPrefs.GetInt("totalcoins") >= 3000)
            {
                PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") - 3000);
                PlayerPrefs.SetInt("unlock1", 1);
                Lock.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                Nocoins.SetActive(true);
            }
        }

        else if (CurrentCar == 2)
        {
            if (PlayerPrefs.GetInt("totalcoins") >= 6000)
            {
                PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") - 6000);
                PlayerPrefs.SetInt("unlock2", 1);
                Lock.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                Nocoins.SetActive(true);
            }
        }
        else if (CurrentCar == 3)
        {
            if (PlayerPrefs.GetInt("totalcoins") >= 9000)
            {
                PlayerPrefs.SetInt("totalcoins", PlayerPrefs.GetInt("totalcoins") - 9000);
                PlayerPrefs.SetInt("unlock3", 1);
                Lock.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                Nocoins.SetActive(true);
            }
        }

        // Refreshes the display at once instead of waiting for the next Update.
        coins.text = PlayerPrefs.GetInt("totalcoins").ToString();

    }














}
