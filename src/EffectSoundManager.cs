/*
 * Plays one effect clip at a time on this object's AudioSource, stopping any current clip and
 * asking the background-music manager to lower its volume while it plays.
 */
using UnityEngine;

public class EffectSoundManager : MonoBehaviour
{
	public GameObject BGMusicManager;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayEffectSound(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = clip;

		Debug.Log("PlayEffectSound - clip length = " + GetComponent<AudioSource>().clip.length);
		// The music stays lowered for the clip length plus 0.5 s, so a 2 s clip lowers it for 2.5
		// s.
		BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public void StopEffectSound()
    {
        GetComponent<AudioSource>().Stop();
    }
}
