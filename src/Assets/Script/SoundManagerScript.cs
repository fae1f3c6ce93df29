/*
 * Plays sound effects and background music through one AudioSource on a manager kept across scene
 * loads; effects use PlayOneShot so they can overlap, while playBgm replaces the source's clip and
 * plays it.
 */
using UnityEngine;

// 효과음, 배경음 (씬이 바뀌어도 유지)
public class SoundManagerScript : MonoBehaviour
{
    public static SoundManagerScript instance;

    public AudioClip shotClip;
    public AudioClip hitClip;
    public AudioClip explosionClip;
    public AudioClip bombClip;
    public AudioClip beamClip;
    public AudioClip focusClip;
    public AudioClip oldAirClip;
    public AudioClip newAirClip;
    public AudioClip bgmClip;

    private AudioSource audioSource;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // This also runs for a duplicate that destroys itself; the AudioSource must already be on
        // the object, as Scenes puts it there in the constructor.
        audioSource = GetComponent<AudioSource>();
    }

    public void playShot()
    {
        audioSource.PlayOneShot(shotClip);
    }

    public void playHit()
    {
        audioSource.PlayOneShot(hitClip);
    }

    public void playExplosion()
    {
        audioSource.PlayOneShot(explosionClip);
    }

    public void playBomb()
    {
        audioSource.PlayOneShot(bombClip);
    }

    public void playBeam()
    {
        audioSource.PlayOneShot(beamClip);
    }

    public void playFocus()
    {
        audioSource.PlayOneShot(focusClip);
    }

    public void playOldAir()
    {
        audioSource.PlayOneShot(oldAirClip);
    }

    public void playNewAir()
    {
        audioSource.PlayOneShot(newAirClip);
    }

    /// <summary>
    /// Calling this again restarts the music from its beginning.
    /// </summary>
    public void playBgm()
    {
        audioSource.clip = bgmClip;
        audioSource.Play();
    }
}
