/*
 * Runs a level. On load it reads the saved level and quality, sets the sound, music and quality
 * labels, places the player from the level's map data, and starts a coroutine that spawns enemy
 * waves from object pools. Start must create mInitEnemy before initMap, which starts that same
 * enumerator. refresh stops and restarts it, and because it is one stored iterator, the loop
 * continues from its current wave instead of starting over. The class also spawns pooled blood
 * effects on request and handles keys: Space fires and Escape toggles the pause panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AdvancedShooterKit;
public class InitSprite : MonoBehaviour {
    public Transform mPlayer;
    public Text txtSound;
    public Text txtMusic;
    IEnumerator mInitEnemy;
    List<GroupEnemyModel> mEnemies;
    /// <summary>
    /// This is the index of the wave that is waiting or spawning; refresh uses it to shorten the
    /// next wave's delay.
    /// </summary>
    int mWave;
    public Text txtQuality;
    public Text txtPause;
    public GameObject pnPause;
    private void Awake()
    {
        Global.map = PlayerPrefs.GetInt(Global.KEY_LEVEL);
        Global.isWin = false;
        // Quality levels outside 0 to 3 leave the label as it was set in the scene.
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                txtQuality.text = "QUALITY/LOW";
                break;
            case 1:
                txtQuality.text = "QUALITY/MEDIUM";
                break;
            case 2:
                txtQuality.text = "QUALITY/GOOD";
                break;
            case 3:
                txtQuality.text = "QUALITY/HIGH";
                break;
        }
        Ads.hideBanner();
    }
    void Start () {
        // Unset keys read as 0, so both labels show ON by default; any value other than 0 or 1
        // leaves a label unchanged.
        if (PlayerPrefs.GetInt("MusicSound") == 0)
        {
            txtSound.text = "SOUND/ON";
        }
        else if (PlayerPrefs.GetInt("MusicSound") == 1)
        {
            txtSound.text = "SOUND/OFF";
        }
        if (PlayerPrefs.GetInt("MusicMusic") == 0)
        {
            txtMusic.text = "MUSIC/ON";
        }
        else if (PlayerPrefs.GetInt("MusicMusic") == 1)
        {
            txtMusic.text = "MUSIC/OFF";
        }
        AudioManager.Instance.PlayBackground();
        mWave = 0;
        Global.instance.camSize = new Vector2(Screen.width, Screen.height);
        mInitEnemy = initEnemies();
        initMap();
        HudElements.Instance.UpdateMission(Global.map);
	}
    public void initBlood(int state, Vector3 pos, Transform parent)
    {
        GameObject blood = null;
        // States 1 and 2 play the squirt sound, and state 2 adds the headshot sound only if it is
        // not already playing, so overlapping hits do not restart it. State 3 is silent and is
        // parented so it follows the hit object. Any other state spawns nothing.
        switch (state)
        {
            case 1: //dien boom animation nho mau ra
                AudioManager.Instance.PlaybloodSquirt();
                blood = ObjectPoolerManager.Instance.blood1Pooler.GetPooledObject();
                blood.transform.position = pos;
                break;
            case 2: //tan vao vi tri dinh dan
                AudioManager.Instance.PlaybloodSquirt();
                if (!AudioManager.Instance.headshot.isPlaying)
                {
                    AudioManager.Instance.PlayHeadshot();
                }
                blood = ObjectPoolerManager.Instance.blood2Pooler.GetPooledObject();
                blood.transform.position = pos;
                break;
            case 3: // hien mau ro neu la vi tri dan to hon
                blood = ObjectPoolerManager.Instance.blood3Pooler.GetPooledObject();
                blood.transform.position = pos;
                blood.transform.parent = parent;
                // The int overload excludes 360, so each axis gets a whole angle from 0 to 359.
                blood.transform.eulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
                break;
        }
    }
 
    private void initMap()
    {
        MapModel mMap = Maps.getMap(Global.map);
        mPlayer.position = mMap.mPos;
        mPlayer.eulerAngles = mMap.mRot;
        this.mEnemies = mMap.mEnemies;
        StartCoroutine(mInitEnemy);
    }
    //sinh ra enemy


    IEnumerator initEnemies()
    {
        // i starts from mWave when the iterator first runs, which is 0 after Start.
        for(int i = mWave; i < mEnemies.Count; i++)
        {
           
            mWave = i;
            // Each wave's delay is read only when that wave begins, which is how refresh
            // shortening mTime takes effect.
            yield return new WaitForSeconds(mEnemies[i].mTime);
            AudioManager.Instance.PlayLive();
            for (int j = 0; j < mEnemies[i].mSize; j++)
            {
                // Each enemy lands within 3 units of the wave point on x and z with y unchanged; a
                // point of (10, 0, 5) gives x between 7 and 13 and z between 2 and 8.
                Vector3 fpos = new Vector3(
                        mEnemies[i].mPos.x + Random.Range(-3f, 3f),
                        mEnemies[i].mPos.y,
                        mEnemies[i].mPos.z + Random.Range(-3f, 3f)
                    ); //position enemies
                GameObject enemy;
                switch (mEnemies[i].mLevel)
                {
                    case 1:
                        enemy = ObjectPoolerManager.Instance.enemy1Pooler.GetPooledObject();
                        enemy.transform.position = fpos;
                        break;
                    case 2:
                        enemy = ObjectPoolerManager.Instance.enemy2Pooler.GetPooledObject();
                        enemy.transform.position = fpos;
                        break;
                    case 3:
                        enemy = ObjectPoolerManager.Instance.enemy3Pooler.GetPooledObject();
                        enemy.transform.position = fpos;
                        break;
                    // For levels other than 1 to 3 no enemy is spawned, but the 2-second gap is
                    // still waited.
                    default:
                        break;
                }
                // Enemies in a wave appear 2 seconds apart, so a wave of 5 takes 10 seconds,
                // counting the gap after the last one.
                yield return new WaitForSeconds(2f);
            }
            // isWin is set after the final wave's last spawn gap, not when its enemies are dead.
            if(i == mEnemies.Count - 1)
            {
                Global.isWin = true;
            }
        }
    }
    // de xuat hien enemies
    public void refresh()
    {
        StopCoroutine(mInitEnemy);
        // The guard keeps mWave+1 inside the list; on the last wave nothing is shortened.
        if(mWave < mEnemies.Count - 1)
        {
            mEnemies[mWave+1].mTime = 1;
        }
        StartCoroutine(mInitEnemy);
    }
    void Update()
    {
        // Holding Space fires and resets every frame, and because Escape is handled in the else
        // branch, Escape is ignored while Space is held.
        if (Input.GetKey(KeyCode.Space))
        {
            mPlayer.GetComponentInChildren<AdvancedShooterKit.WeaponsManager>().WeaponFire();
            mPlayer.GetComponentInChildren<AdvancedShooterKit.WeaponsManager>().WeaponReset();
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioManager.Instance.PlayClick();
            if (pnPause.activeSelf)
            {
                Time.timeScale = 1;
                pnPause.SetActive(false);
                txtPause.text = "PAUSE";
                Ads.hideBanner();
            }
            else if(Time.timeScale != 0)
            {
                Time.timeScale = 0;
                pnPause.SetActive(true);
                txtPause.text = "PLAY";
                Ads.showBanner();
            }
        }
    }

    
}
