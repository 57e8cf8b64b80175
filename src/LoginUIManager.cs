/*
 * Gives the login and start buttons Korean or English sprites, chosen by the "isKorean" player
 * preference. In Korean mode it also reads a text file through the TextReader. Start runs the
 * steps in this order because ArrangeUI indexes the sprite lists that LoadSprite fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginUIManager : MonoBehaviour
{
    public GameObject LoginButton;
    public GameObject StartButton;

    public TextReader TR;
    public string defaultTextPath;

    List<Sprite> LoginBtnSprite = new List<Sprite>();
    List<Sprite> StartBtnSprite = new List<Sprite>();

    void Start()
    {
        LoadText();
        LoadSprite();
        ArrangeUI();
    }

    void Update()
    {
        
    }

    void LoadText()
    {
        // Any path set in the inspector is replaced here with one built from Application.dataPath.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5FollowingGuide.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {

            }
        }
    }

    void LoadSprite()
    {
        // Only a stored value of 1 picks the Korean sprites; a missing key or any other value
        // picks English.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Each list holds the normal sprite at index 0 and the highlighted sprite at index 1.
            LoginBtnSprite.Add(Resources.Load<Sprite>("LoginScene/Login_kr_normal"));
            LoginBtnSprite.Add(Resources.Load<Sprite>("LoginScene/Login_kr_over"));

            StartBtnSprite.Add(Resources.Load<Sprite>("LoginScene/Start_kr_normal"));
            StartBtnSprite.Add(Resources.Load<Sprite>("LoginScene/Start_kr_over"));
        }
        else
        {
            LoginBtnSprite.Add(Resources.Load<Sprite>("LoginScene/Login_eng_normal"));
            LoginBtnSprite.Add(Resources.Load<Sprite>("LoginScene/Login_eng_over"));

            StartBtnSprite.Add(Resources.Load<Sprite>("LoginScene/Start_eng_normal"));
            StartBtnSprite.Add(Resources.Load<Sprite>("LoginScene/Start_eng_over"));
        }
    }

    void ArrangeUI()
    {
        LoginButton.GetComponent<Image>().sprite = LoginBtnSprite[0];
        // The new SpriteState sets only the highlighted sprite and leaves the other states unset.
        LoginButton.GetComponent<Button>().spriteState = new SpriteState()
         {
             highlightedSprite = LoginBtnSprite[1],
         };


        StartButton.GetComponent<Image>().sprite = StartBtnSprite[0];
        StartButton.GetComponent<Button>().spriteState = new SpriteState()
        {
            highlightedSprite = StartBtnSprite[1],
        };
    }
}
