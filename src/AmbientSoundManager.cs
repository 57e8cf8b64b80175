using UnityEngine;

public class AmbientSoundManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Replaces whatever is playing with the machinery background loop.
    /// </summary>
    public void LaboractorySoundPlay()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("BGMusic/BGM_Experience_Machinery");
        GetComponent<AudioSource>().Play();
    }
}
