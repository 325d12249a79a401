/*
 * Resets the time scale, calls the ads manager, then after four seconds loads the "MyMenu" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;




public class Splash : MonoBehaviour
{
    void Start()
    {
        Time.timeScale = 1f;
        _ads_manager.Instance._show_admob_interstitial_Ad();
        _ads_manager.Instance.bannerTestShowTopRight();
        Invoke("loadin", 4);
    }
    void loadin()
    {

        Application.LoadLevel("MyMenu");


    }




}
