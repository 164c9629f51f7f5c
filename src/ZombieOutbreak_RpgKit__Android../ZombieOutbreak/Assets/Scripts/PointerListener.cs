/*
 * Turns presses on a UI element into game actions chosen by the integer state set on each
 * instance. A press plays the click sound (except in state 1), selects the next weapon for state 2
 * or sets zoom for state 3, and raises the pressed flags. A release runs the menu actions for
 * states 4 to 11 and clears both flags. State 1 fires from Update on every frame the pointer is
 * held, because _pressed stays true until release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PointerListener : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    private bool _pressed;
    public GameObject mFirstPerson;
    public GameObject pnPause;
    public int state;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (state != 1)
        {
            AudioManager.Instance.PlayClick();
        }
        if (state == 2)
        {
            mFirstPerson.GetComponentInChildren<AdvancedShooterKit.WeaponsManager>().SelectNextWeapon();
        }
        else if (state == 3)
        {
            Global.zoom = true;
        }
        Global.isPressed = true;
        _pressed = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if(state == 4)
        {
            // An open panel means resume. Otherwise the game freezes only when time is running, so
            // the panel will not open over a timescale that is already 0.
            if (pnPause.activeSelf)
            {
                Time.timeScale = 1;
                pnPause.SetActive(false);
                transform.GetChild(0).GetComponent<Text>().text = "PAUSE";
                Ads.hideBanner();
            }
            else if(Time.timeScale != 0)
            {
                Time.timeScale = 0;
                pnPause.SetActive(true);
                transform.GetChild(0).GetComponent<Text>().text = "PLAY";
                Ads.showBanner();
            }
            
        }

        else if(state == 5)
        {
            Time.timeScale = 1;
            pnPause.SetActive(false);
            // The PAUSE label is found by a fixed hierarchy path: the first child of the
            // grandparent's ninth child. Reordering those objects would change which Text gets
            // updated.
            transform.parent.parent.GetChild(8).GetChild(0).GetComponent<Text>().text = "PAUSE";
            Ads.hideBanner();
        }
        else if(state == 6)
        {
            // The value toggles between 0 (on) and 1 (off); any other stored value is left as it
            // is.
            if (PlayerPrefs.GetInt("MusicSound") == 0)
            {
                PlayerPrefs.SetInt("MusicSound", 1);
                transform.GetChild(0).GetComponent<Text>().text = "SOUND/OFF";
            }
            else if (PlayerPrefs.GetInt("MusicSound") == 1)
            {
                PlayerPrefs.SetInt("MusicSound", 0);
                transform.GetChild(0).GetComponent<Text>().text = "SOUND/ON";
            }
        }
        else if(state == 7)
        {
            if (PlayerPrefs.GetInt("MusicMusic") == 0)
            {
                PlayerPrefs.SetInt("MusicMusic", 1);
                transform.GetChild(0).GetComponent<Text>().text = "MUSIC/OFF";
            }
            else if (PlayerPrefs.GetInt("MusicMusic") == 1)
            {
                PlayerPrefs.SetInt("MusicMusic", 0);
                transform.GetChild(0).GetComponent<Text>().text = "MUSIC/ON";
            }
            // Background music is applied again at once, so toggling music starts or stops it
            // immediately.
            AudioManager.Instance.PlayBackground();
        }
        else if (state == 8)
        {
                // timeScale is global, so without this reset a pause would carry the frozen time
                // into the loaded scene.
                Time.timeScale = 1;
                SceneManager.LoadScene("Home");
        }
        else if(state == 9)
        {

            // Before a win, a revive costs PRICE_SAVEME: 2500 coins become 1500, and with fewer
            // than 1000 coins nothing happens. Paying resumes time, restores the HUD and player
            // health, clears enemies, and saves and shows the new balance.
            if (!Global.isWin)
            {
                var mCoin = PlayerPrefs.GetInt(Global.KEY_COIN);
                if (mCoin >= Global.PRICE_SAVEME)
                {
                    Time.timeScale = 1;
                    mCoin = mCoin - Global.PRICE_SAVEME;
                    AdvancedShooterKit.HudElements.Instance.returnLive();
                    AdvancedShooterKit.HudElements.Instance.hideResult();
                    ValriroUtil.destroyEnemies();
                    // This relies on the player's health component sitting on child index 1 of
                    // mFirstPerson.
                    mFirstPerson.transform.GetChild(1).GetComponent<AdvancedShooterKit.Health>().returnLive();
                    PlayerPrefs.SetInt(Global.KEY_COIN, mCoin);
                    AdvancedShooterKit.HudElements.Instance.UpdatePrice(mCoin);
                    AdvancedShooterKit.HudElements.Instance.UpdateAlertPrice(Global.PRICE_SAVEME);
                }
            }
            else
            {
                Time.timeScale = 1;
                SceneManager.LoadScene("Weapon");
            }
        }
        else if (state == 10)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("Weapon");
        }
        else if(state == 11)
        {
            int mQuality = QualitySettings.GetQualityLevel();
            // Quality cycles 0, 1, 2, 3, then back to 0: level 3 is incremented to 4, and 4 wraps
            // to 0. The new level is saved under KEY_QUALITY as well as applied.
            if(mQuality < 4)
            {
                mQuality++;
            }
            if(mQuality == 4)
            {
                mQuality = 0;
            }
                
            switch (mQuality)
            {
                case 0:
                    transform.GetChild(0).GetComponent<Text>().text = "QUALITY/LOW";
                    break;
                case 1:
                    transform.GetChild(0).GetComponent<Text>().text = "QUALITY/MEDIUM";
                    break;
                case 2:
                    transform.GetChild(0).GetComponent<Text>().text = "QUALITY/GOOD";
                    break;
                case 3:
                    transform.GetChild(0).GetComponent<Text>().text = "QUALITY/HIGH";
                    break;
            }
            PlayerPrefs.SetInt(Global.KEY_QUALITY, mQuality);
            QualitySettings.SetQualityLevel(mQuality);
        }
        // Both flags are cleared on every release, whatever the state, which is what stops state 1
        // firing.
        Global.isPressed = false;
        _pressed = false;
    }
    private void Update()
    {
        if (_pressed)
        {
            if(state == 1)
            {
                mFirstPerson.GetComponentInChildren<AdvancedShooterKit.WeaponsManager>().WeaponFire();
                mFirstPerson.GetComponentInChildren<AdvancedShooterKit.WeaponsManager>().WeaponReset();
            }
        }
    }

}
