/*
 * Base for animation-driven practice scenes. Init starts the laboratory ambient sound and loads
 * the scene number, audio and sprites. Kr_En_Init reloads audio and sprites after a language
 * change and replays the current step. Only steps 0 and 3 narrate, and while the quest animator is
 * playing, every request after the first is skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class PracticeAnimManager : PracticeDefaultManager {

    private static PracticeAnimManager _instance;
    public static new PracticeAnimManager Instance{
        get{
			if (_instance == null) {
				GameObject go = GameObject.Find ("[GameManager]");
				_instance = go.GetComponent<PracticeAnimManager>();			
			}
			return _instance;
        }
    }

    /// <summary>
    /// Filled by Practice8AnimManager; this class's LoadAudio never clears it.
    /// </summary>
    public List<AudioClip> ExpGuideNarr = new List<AudioClip>();

    public override void Init() {
        GameObject.Find("AmbientSoundManager").GetComponent<AmbientSoundManager>().LaboractorySoundPlay();
        // Runs before LoadAudio because the clip paths are built from SceneNum.
        GetSceneNum();
        LoadAudio();
        LoadSprite();
    }
    public override void Kr_En_Init() {
        LoadAudio();
        LoadSprite();
        PlayNarrationByStep(StepCount);
    }

    public override void LoadAudio() {

        GuideNarr.Clear();
   
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1){
            // Index 0 is the situation clip and index 1 is GUI_1, two clips in all.
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/Situation/SC" + SceneNum + "_SIT_1"));
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/Guide/SC" + SceneNum + "_GUI_1"));
        }
        else{
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/Situation/SC" + SceneNum + "_SIT_1_En"));
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/Guide/SC" + SceneNum + "_GUI_1_En"));
        }
    }
    
    protected bool IsOnce = false;
    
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
            PlayNarrationByStep(StepCount);
        }
    }

    public override void PlayNarrationByStep(int step)
    {
        // The first call always passes and sets IsOnce. Later calls return while the animator
        // plays, e.g. step 3 reached mid-animation stays silent.
        if (QuestTargetManager.Instance.AnimatorIsPlaying() && IsOnce) {
            return;
        }
        IsOnce = true;

        switch (step) {
            case 0:
                PlayNarration(GuideNarr[0]);
                break;
            case 3:
                // Step 3 plays GUI_1 at index 1; other steps besides 0 play nothing.
                PlayNarration(GuideNarr[1]);
                break;
            default:
                break;
        }
    }
}
