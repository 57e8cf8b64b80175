/*
 * Builds a tutorial page of images and wires its previous and next buttons. Init replaces the
 * panel's children with one prefab instance per sprite name in the content. ButtonImageChange
 * binds the buttons to Manager steps and sets a header image by level and language.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialFHTI : DefaultFrame
{
    public GameObject ImagePrefab;
    public GameObject ImagePanel;
    public Button PreBtn;
    public Button NextBtn;
    // Use this for initialization
    public override void Init(CsvReaderContent csvReaderContent)
    {
        base.Init(csvReaderContent);
        Debug.Log("*****TutorialFHTI Init");

        // Names are separated by '|', so "a|b" yields sprites Tutorial_PC/a and Tutorial_PC/b;
        // empty content still yields one empty name and one image.
        string[] ImageName = csvReaderContent.Content.Split(new char[] { '|' }); //받아온 값 split로 각각 따로 받아옴

        // The result includes the panel itself and, because of true, inactive children, so the
        // panel is skipped and hidden leftovers are removed as well.
        Transform[] Delc = ImagePanel.GetComponentsInChildren<Transform>(true);

        if (Delc != null)
        {
            for (int i = 0; i < Delc.Length; i++)
            {
                if (Delc[i] != ImagePanel.transform)
                {
                    // Destroy takes effect at the end of the frame, so the old children still
                    // exist while the new ones are added.
                    Destroy(Delc[i].gameObject);
                    Resources.UnloadUnusedAssets();
                }
            }
        }

        for (int i = 0; i < ImageName.Length; i++)
        {

            GameObject imagetemp = Instantiate(ImagePrefab);
            // SetParent keeps the world transform here, so the scale is reset to 1 afterwards.
            imagetemp.transform.SetParent(ImagePanel.transform);
            imagetemp.transform.localScale = new Vector3(1f, 1f, 1f);
            Image SpriteTemp = imagetemp.transform.GetComponent<Image>();

            // Resources.Load returns null for a missing name, which leaves that image without a
            // sprite.
            SpriteTemp.sprite = Resources.Load<Sprite>("Tutorial_PC/" + ImageName[i]);
            SpriteTemp.SetNativeSize();
        }
    }
    protected override void ButtonImageChange()
    {
        // Clearing first stops repeated calls from stacking listeners, which would step several
        // times per click.
        PreBtn.onClick.RemoveAllListeners();
        NextBtn.onClick.RemoveAllListeners();

        PreBtn.onClick.AddListener(Manager.Instance.PreStep);
        NextBtn.onClick.AddListener(Manager.Instance.NextStep);

        switch (LevelManager.Instance.level)
        {
            // 튜토리얼
            case (Level.TUTO):
                switch (GUIManager_PC.Instance.Language)
                {
                    case Language.Kor:
                        if (HeadTextImg != null)
                        {
                            HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/Tutorial_Kr_Text");
                            HeadTextImg.SetNativeSize();
                        }
                        break;
                    case Language.En:
                        if (HeadTextImg != null)
                        {
                            HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/Tutorial_Eng_Text");
                            HeadTextImg.SetNativeSize();
                        }
                        break;
                }
                break;
            case (Level.TRAINING):
                switch (GUIManager_PC.Instance.Language)
                {
                    case Language.Kor:
                        // HeadTextImg is not checked at TRAINING level, so it must be assigned.
                        HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/PracticeSituation_Kr_Text");
                        HeadTextImg.SetNativeSize();
                        break;
                    case Language.En:
                        HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/PracticeSituation_Eng_Text");
                        HeadTextImg.SetNativeSize();
                        break;
                }
                break;
        }
    }
}
