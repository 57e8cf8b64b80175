/*
 * Runs the scenario 8 animation practice. Narration paths are built from SceneNum: a situation
 * clip plus five PC clips, and ExpGuideNarr holds one extra clip. NextStep advances through
 * StepControl, which here only narrates. Effect sounds play on two separate AudioSource objects,
 * so they don't cut off the manager's own source or each other. CheckCorrectStepObj accepts the
 * loop object at step 1, wash-stand targets at step 3 and water-tap targets at step 4.
 */
using UnityEngine;

public class Practice8AnimManager : PracticeAnimManager {

    private static Practice8AnimManager _instance;
    public static new Practice8AnimManager Instance{
        get{
			if (_instance == null) {
				GameObject go = GameObject.Find ("[GameManager]");
				_instance = go.GetComponent<Practice8AnimManager>();			
			}
			return _instance;
        }
    }

    public GameObject Character;
    public GameObject EffectSoundM1;
    public GameObject EffectSoundM2;
   

    public override void LoadAudio() {

        GuideNarr.Clear();
        // Both lists are cleared so a reload after a language change (Kr_En_Init calls LoadAudio)
        // replaces clips instead of appending them.
        ExpGuideNarr.Clear();

        //순서 1개
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // With SceneNum 8 this loads Narration/Scenario8/Situation/SC8_SIT_1, while the
            // ExpGuide path below is fixed to Scenario8.
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/Situation/SC" + SceneNum + "_SIT_1"));

            for (int i = 1; i < 6; i++)
            {
                // i runs 1..5, giving scen8_1..scen8_5 at indexes 1–5.
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/PC/scen"+SceneNum+"_"+i));
            }

            ExpGuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Guide/SC8_ExpGuide"));
        }
        else
        {
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/Situation/SC" + SceneNum + "_SIT_1_En"));

            for (int i = 1; i < 6; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/PC/scen" + SceneNum + "_" + i+"_En"));
            }

            ExpGuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Guide/SC8_ExpGuide_En"));
        }
    }

    public virtual void StepControl(int step) {
        PlayNarrationByStep(step);
    }

    public override void PlayNarrationByStep(int step)
    {
        // Steps 2 and 5 stay silent, 0, 1, 3 and 4 play their own index, and 6 or more replay
        // index 5.
        switch (step) {
            case 2:
                break;
            case 5:
                break;
            default:
                if (step >= 6) {
                    PlayNarration(GuideNarr[5]);
                    
                }
                else {
                    PlayNarration(GuideNarr[step]);
                }
                break;
        }
    }

    //TooltipManager 안에있는 NormalBtn에 연결돼어있음.
    public override void NextStep()
    {
        StepCount++;

        if (StepCount >= EndStepCount)
        {
            GotoQuiz();
        }
        else
        {
            FrameCheck();
            StepControl(StepCount);
        }
    }
    /// <summary>
    /// Follows Manager.PlayEffectSound on EffectSoundM1: stops the current clip, swaps in the new
    /// one and lowers background music for clip length plus 0.5 s, e.g. a 2 s clip lowers it for
    /// 2.5 s.
    /// </summary>
    public virtual void PlayEffectSound2(AudioClip clip) {
        if (EffectSoundM1.GetComponent<AudioSource>().isPlaying) {
            EffectSoundM1.GetComponent<AudioSource>().Stop();
        }
        EffectSoundM1.GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayEffectSound - clip length = " + EffectSoundM1.GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(EffectSoundM1.GetComponent<AudioSource>().clip.length + 0.5f);
        EffectSoundM1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Same as PlayEffectSound2 but on EffectSoundM2, which StopEffectSound3 stops without touching
    /// EffectSoundM1.
    /// </summary>
    public virtual void PlayEffectSound3(AudioClip clip) {
        if (EffectSoundM2.GetComponent<AudioSource>().isPlaying) {
            EffectSoundM2.GetComponent<AudioSource>().Stop();
        }
        EffectSoundM2.GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayEffectSound - clip length = " + EffectSoundM2.GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(EffectSoundM2.GetComponent<AudioSource>().clip.length + 0.5f);
        EffectSoundM2.GetComponent<AudioSource>().Play();
    }

    public virtual void StopEffectSound3() {
        if (EffectSoundM2.GetComponent<AudioSource>().isPlaying) {
            EffectSoundM2.GetComponent<AudioSource>().Stop();
        }
    }

    void Update() {
    }

    public virtual bool CheckCorrectStepObj(Collider collider) {
        // Step 1 needs the exact name Scenario_8_loop3, while steps 3 and 4 match by prefix; every
        // other step accepts nothing.
        if (Manager.Instance.stepCount == 1 && collider.name == "Scenario_8_loop3") {
            return true;
        }
        if (Manager.Instance.stepCount == 3 && collider.name.StartsWith("TargetWashStand")) {
            return true;
        }
        if (Manager.Instance.stepCount == 4 && collider.name.StartsWith("TargetWaterTap")) {
            return true;
        }
        return false;
    }


}
