/*
 * Narrates a step-by-step tutorial. Each move to the next, previous or first step plays the clip
 * for that step, and passing EndStepCount loads the THEORY level. Clips are loaded for the
 * isKorean preference, and they are reloaded and replayed when Kr_En_Init_event fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager_PC : Manager
{
    protected List<AudioClip> GuideNarr = new List<AudioClip>();

    public override void NextStep()
    {
        StepCount++;

        // Past the final step the tutorial loads THEORY instead of narrating; otherwise it
        // refreshes the frame and plays that step's clip.
        if (StepCount >= EndStepCount)
        {
            LevelManager.Instance.LoadingScene(Level.THEORY, 0);
        }
        else
        {
            FrameCheck();
            PlayNarrationByStep(stepCount);
        }
    }
    protected override void FirstPage()
    {
        base.FirstPage();
        PlayNarrationByStep(stepCount);
    }
    public override void PreStep()
    {
        base.PreStep();

        PlayNarrationByStep(stepCount);
    }

    protected override void Start()
    {
        LoadAudio();

        // On a language change, Init_Laungue reloads the clips and replays the current step.
        TopMenuGUIManager.Instance.Kr_En_Init_event += Init_Laungue;

        base.Start();
    }

    public virtual void Init_Laungue()
    {
        LoadAudio();
        PlayNarrationByStep(stepCount);
    }

    public virtual void PlayNarrationByStep(int step)
    {
        //step은 인덱스 변환 
        int tmpNum = step;
        // Step n plays clip n, which is file tutorialPC_n+1; step 17 only stops the audio, and
        // step 18 steps back one to clip 17, the last of the 18 clips.
        switch (step)
        {
            case 17:
                GetComponent<AudioSource>().Stop();

                return;
            case 18:
                tmpNum--;
                break;
            default:
                break;
        }
        PlayNarration(GuideNarr[tmpNum]);

    }

    public virtual void PlayNarration(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = clip;
        // Background music is lowered for the clip length plus half a second, for example 4.5 s
        // for a 4 s clip; the clip must not be null because its length is read.
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public virtual void LoadAudio()
    {
        GuideNarr.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Loads tutorialPC_1 to tutorialPC_18 into indices 0 to 17, so steps past 18 have no
            // clip.
            for (int i = 0; i < 18; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Tutorial/PC/tutorialPC_" + (i + 1)));
            }
        }
        else
        {
            for (int i = 0; i < 18; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Tutorial/PC/tutorialPC_" + (i + 1) + "_En"));
            }
        }
    }
}
