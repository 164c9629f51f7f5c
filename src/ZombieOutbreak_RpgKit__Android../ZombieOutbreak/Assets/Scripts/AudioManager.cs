/*
 * Plays sound effects and background music, gated by the "MusicSound" and "MusicMusic"
 * preferences, where zero means on. One-shot clips go through PlaySound, which borrows a pooled
 * object from the audio pool, plays the clip on its AudioSource and deactivates the object after
 * the clip's length. Instance is assigned in Awake, so callers on other objects rely on this
 * object having woken first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour {
    public static AudioManager Instance { get; private set; }
    public AudioSource background;
    public AudioSource headshot;
    public AudioSource randomGhost;

    public AudioClip click;
    public AudioClip dead;
    public AudioClip live;
    public AudioClip bloodSquirt;
    public AudioClip dead2;
    public AudioClip dead3;
    public AudioClip win;
    private void Awake()
    {
        Instance = this;
    }

    public void PlayWin()
    {
       StartCoroutine( PlaySound(win));
    }

    public void PlayAttack()
    {
        StartCoroutine(PlaySound(dead2));
    }
    public void PlayDeath()
    {
        // The int overload excludes 8, so the roll is 0 to 7: dead3 plays 1 time in 8, dead plays
        // 1 in 8, and dead2 plays the other 6 in 8.
        int mRandom = Random.Range(0, 8);
        if (mRandom == 0)
        {
            StartCoroutine(PlaySound(dead3));
        }else if(mRandom == 1)
        {
            StartCoroutine(PlaySound(dead));
        }
        else
        {
            StartCoroutine(PlaySound(dead2));
        }
    }
    public void PlayClick()
    {
        StartCoroutine(PlaySound(click));
    }
    public void PlayLive()
    {
        StartCoroutine(PlaySound(live));
    }
    public void PlayrandomGhost()
    {
        if(PlayerPrefs.GetInt("MusicMusic") == 0)
            {
                randomGhost.Play();
            }
    }
    public void PlaybloodSquirt()
    {
        StartCoroutine(PlaySound(bloodSquirt));
    }
    public void PlayBackground()
    {
        if (PlayerPrefs.GetInt("MusicMusic") == 0)
        {
            background.Play();
        }
        else
        {
            background.Stop();
        }
    }
    public void PlayHeadshot()
    {
        if (PlayerPrefs.GetInt("MusicSound") == 0)
        {
            headshot.Play();
        }
    }

    IEnumerator PlaySound(AudioClip clip)
    {
        // A missing key reads as 0, so sound is on by default; when it is off, the coroutine ends
        // at once without taking a pooled object.
        if (PlayerPrefs.GetInt("MusicSound") == 0)
        {
            var go = ObjectPoolerManager.Instance.AudioPooler.GetPooledObject();
            go.GetComponent<AudioSource>().PlayOneShot(clip);
            // The wait runs on scaled time, so while timeScale is 0 the pooled source stays active
            // past the end of the clip.
            yield return new WaitForSeconds(clip.length);
            go.SetActive(false);
        }
    }
}
