/*
 * Plays background music on this object's AudioSource and controls its volume. Each start method
 * sets PlayingVolume, loads a clip from Resources, swaps it in and plays it. FixedUpdate reapplies
 * PlayingVolume every physics step, so a volume set directly elsewhere lasts only until the next
 * step. BGMusicVolumeDownForAWhile starts a timed duck instead: FixedUpdate holds the volume at
 * 0.1 for that duration, then returns to PlayingVolume.
 */
using UnityEngine;

public class BGMusicM : MonoBehaviour
{
    /// <summary>
    /// Set by BGMusicVolumeDownForAWhile and cleared by FixedUpdate once volumeTime reaches
    /// volumeDownDuration.
    /// </summary>
    private bool isVolumeDownPeriod = false;
    private float volumeTime = 0;
    private float volumeDownDuration = 0;
    private float PlayingVolume = 0;

    void Start()
    {

    }

    /// <summary>
    /// Runs every physics step: during a duck period volume is held at 0.1, otherwise forced back
    /// to PlayingVolume.
    /// </summary>
    void FixedUpdate()
    {
        if (isVolumeDownPeriod)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step and a 3 s
            // duration, the duck lasts 150 steps.
            volumeTime += Time.deltaTime;
            GetComponent<AudioSource>().volume = 0.1f;
            
            // Because the test is >=, the duck ends on the step that crosses the duration. A
            // duration of 0 or less still holds 0.1 for exactly one step.
            if (volumeTime >= volumeDownDuration)
            {
                isVolumeDownPeriod = false;
                volumeTime = 0;
            }
        }
        else
        {
            GetComponent<AudioSource>().volume = PlayingVolume;
        }
    }

    public void BGMusicStart()
    {
        Debug.Log("BG Music On");
        PlayingVolume = 1;
        GetComponent<AudioSource>().volume = PlayingVolume;
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("BGMusic/BGM_VR");
        GetComponent<AudioSource>().Play();
    }

    public void BGMusicTheoryRoomStart()
    {
        Debug.Log("BG Music On");
        PlayingVolume = 1;
        GetComponent<AudioSource>().volume = PlayingVolume;
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("BGMusic/BGM_TheoryRoom");
        GetComponent<AudioSource>().Play();
    }

    public void BGMusicExperienceStart()
    {
        Debug.Log("BG Music On");
        PlayingVolume = 1;
        GetComponent<AudioSource>().volume = PlayingVolume;
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("BGMusic/BGM_Experience_Machinery");
        GetComponent<AudioSource>().Play();
    }

    public void BGMusicTheoryRoomStartWithLowVolume()
    {
        Debug.Log("BG Music On");
        // 0.2 becomes the level FixedUpdate keeps reapplying, so the track stays quiet until
        // another start method or BGMusicVolumeUp changes PlayingVolume.
        PlayingVolume = 0.2f;
        GetComponent<AudioSource>().volume = PlayingVolume;
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("BGMusic/BGM_TheoryRoom");
        GetComponent<AudioSource>().Play();
    }

    public void BGMusicStop()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Pause keeps the playback position, unlike BGMusicStop.
    /// </summary>
    public void BGMusicPause()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Pause();
        }
    }

    /// <summary>
    /// A source paused by BGMusicPause reports that it is not playing; Play resumes it.
    /// </summary>
    public void BGMusicResume()
    {
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// These two set the level FixedUpdate restores to, so the change lasts.
    /// </summary>
    public void BGMusicVolumeDown()
    {
        // While the source is stopped or paused, this does nothing and PlayingVolume keeps its old
        // value.
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().volume = PlayingVolume = 0.1f;
        }
    }

    public void BGMusicVolumeUp()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().volume = PlayingVolume = 1.0f;
        }
    }

    public void BGMusicVolumeDownForAWhile(float duration)
    {
        // Calling again during a duck restarts the timer with the new duration instead of adding
        // to the time left.
        isVolumeDownPeriod = true;
        volumeDownDuration = duration;
        volumeTime = 0;
    }
}
