/*
 * Shows a response prompt frame. Init picks a background sprite, a narration clip and the text by
 * the isKorean preference, then plays the narration. ButtonImageChange applies the sprite and the
 * button label, and the button advances the Manager step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FHWFrame : DefaultFrame {
    public Image BgImage;
    public Text Buttonscript;
    public Text MainScript;

    private List<Sprite> ResponseBGSprite = new List<Sprite>();
    private List<AudioClip> TakeActionNarr = new List<AudioClip>();

    // Use this for initialization
    public override void Init(CsvReaderContent csvReaderContent)
    {
        // Flags a UI as open on the shared Manager before the content loads.
        Manager.Instance.UI_IsOpen = true;
        // Cleared so a repeated Init does not leave an older entry at index 0.
        ResponseBGSprite.Clear();
        TakeActionNarr.Clear();


        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            ResponseBGSprite.Add(Resources.Load<Sprite>("IncidentResponseUI/IncidentResponse_BG"));
            // The clip path is built from the current scene number.
            TakeActionNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" 
                + PracticeDefaultManager.Instance.SceneNum + "/Guide/SC" + PracticeDefaultManager.Instance.SceneNum + "_Response"));
            MainScript.text = csvReaderContent.Text.Replace("\\n", "\n");
        }
        else
        {
            ResponseBGSprite.Add(Resources.Load<Sprite>("IncidentResponseUI/IncidentResponse_Eng_BG"));
            TakeActionNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" 
                + PracticeDefaultManager.Instance.SceneNum + "/Guide/SC" + PracticeDefaultManager.Instance.SceneNum + "_Response_En"));
            // Literal \n sequences become line breaks, and in the English text each '^' becomes a
            // comma.
            MainScript.text = csvReaderContent.En_Text.Replace("\\n", "\n").Replace('^', ',');

        }

        PracticeAnimManager.Instance.PlayNarration(TakeActionNarr[0]);
    }

 
    protected override void ButtonImageChange()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Requires Init to have filled the list first.
            BgImage.sprite = ResponseBGSprite[0];
            Buttonscript.text = "확인";
        }
        else
        {
            BgImage.sprite = ResponseBGSprite[0];
            Buttonscript.text = "OK";
        }
    }

    public virtual void ButtonClick()
    {
        Manager.Instance.NextStep();
    }
}
