/*
 * Loads each clip from Resources by path just before playing it. A voice line uses the Korean clip
 * only when the PlayerPrefs key "isKorean" exists and equals 1; otherwise it uses the "_En" clip.
 * Voice lines play through the ConversationSoundManager on ConversationManager. Most effect sounds
 * go through PracticeDefaultManager.Instance, but several Scene8 sounds use
 * Practice8AnimManager.Instance. The only timed state is the Scene7 pause: Scene7Pause5Sec freezes
 * Scene7_1_Animator, and Update resumes it after five seconds.
 */
using UnityEngine;

/// <summary>
/// Public methods are invoked from animation events and each fires one voice line, effect sound,
/// effect object or pause at a point in the timeline. Only the Update body reads state across frames.
/// </summary>
public class Scean4_AniScript : MonoBehaviour
{
    public GameObject AniObject2nd;
    public GameObject Scene4EffectCollection;
    public GameObject Scene6EffectCollection;
    public GameObject Scene7EffectCollection;
    public GameObject Scene8Effect1;
    public GameObject Scene8Effect2;
    public GameObject Scene8Effect3;
    public GameObject Scene8Effect4;
    public GameObject Scene8Effect5;
    public GameObject VRSceneManager;
    /// <summary>
    /// Holds only the clip loaded by the latest call, and every method overwrites it before using
    /// it. Resources.Load returns null when no clip exists at a path, and that null is passed on
    /// unchanged.
    /// </summary>
    private AudioClip CurrentClip;
    public GameObject CameraRig;
    public Animator Scene7_1_Animator;
    /// <summary>
    /// Scene7Paused and Scene7Timer are written only by Scene7Pause5Sec and Update. Together they
    /// make up the pause countdown.
    /// </summary>
    private bool Scene7Paused;
    private float Scene7Timer;
    public GameObject Scene7_DistortionEffect;
    public GameObject Scene4BrokenBottle;
    public GameObject Scene4FallenBottle;
    public GameObject Scene4LiquidEffect;
    public GameObject ConversationManager;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown uses scaled deltaTime, so it advances only while this object is active and
        // game time runs.
        if(Scene7Paused == true)
        {
            Scene7Timer += Time.deltaTime;
            // The strict comparison resumes playback on the first frame where the total is more
            // than 5 seconds, not at exactly 5.
            if(Scene7Timer > 5)
            {
                Scene7Paused = false;
                // Playback resumes at speed 1 whatever speed the animator had before the pause.
                Scene7_1_Animator.speed = 1f;
            }
        }
    }

    /// <summary>
    /// Hands playback to the second animation object. Deactivating this object also stops its own
    /// Update, which halts any running Scene7 countdown.
    /// </summary>
    public void Start2ndAni()
    {
        AniObject2nd.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void Scene4EffectStart()
    {
        Scene4EffectCollection.SetActive(true);
    }

    public void Scene6EffectStart()
    {
        Scene6EffectCollection.SetActive(true);
    }

    public void Scene7EffectStart()
    {
        Scene7EffectCollection.SetActive(true);
    }

    /// <summary>
    /// Switches on all five Scene8 effect objects in the same call.
    /// </summary>
    public void Scene8EffectStart()
    {
        Scene8Effect1.SetActive(true);
        Scene8Effect2.SetActive(true);
        Scene8Effect3.SetActive(true);
        Scene8Effect4.SetActive(true);
        Scene8Effect5.SetActive(true);
    }

    public void Scene4ManTalk1()
    {
        // Example: if isKorean is missing or set to 0, this line loads "SC4_Conv_1_En". Every
        // other Talk method chooses its clip the same way.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC4_Conv_1");
        }
        else
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC4_Conv_1_En");
        }
        // The component is looked up on each call, so ConversationManager must carry a
        // ConversationSoundManager whenever an event fires.
        ConversationManager.GetComponent<ConversationSoundManager>().PlayConversationSound(CurrentClip);
    }

    public void Scene4ManTalk3()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC4_Conv_3");
        }
        else
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC4_Conv_3_En");
        }
        ConversationManager.GetComponent<ConversationSoundManager>().PlayConversationSound(CurrentClip);
    }

    /// <summary>
    /// The effect sounds in Scenes 4 to 7 all take this route, sending the clip to
    /// PracticeDefaultManager.Instance.PlayEffectSound.
    /// </summary>
    public void Scene4SoundContainerToCart()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ContainerToCart");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene4SoundContainerBroken()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ContainerBroken");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    /// <summary>
    /// Hides the fallen bottle and shows the broken bottle and the liquid effect in one call, so
    /// the swap happens within a single frame.
    /// </summary>
    public void Scene4ChangeToBrokenBottle()
    {
        Scene4FallenBottle.SetActive(false);
        Scene4BrokenBottle.SetActive(true);
        Scene4LiquidEffect.SetActive(true);
    }

    public void Scene4SoundWomanScream()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/WomanScream2");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene4SoundWomanFallDown()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/WomanFallDown2");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene4SoundManScream()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ManScream4");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene4SoundClothBurn()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ClothBurn");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    /// <summary>
    /// Scene6 voice lines use the SC6 clips with the same Korean or English choice as the Scene4
    /// lines.
    /// </summary>
    public void Scene6WomanTalk1()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC6_Conv_1");
        }
        else
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC6_Conv_1_En");
        }
        ConversationManager.GetComponent<ConversationSoundManager>().PlayConversationSound(CurrentClip);
    }
    public void Scene6ManTalk3()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC6_Conv_3");
        }
        else
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC6_Conv_3_En");
        }

        ConversationManager.GetComponent<ConversationSoundManager>().PlayConversationSound(CurrentClip);
    }
    public void Scene6WomanTalk4()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC6_Conv_4");
        }
        else
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC6_Conv_4_En");
        }

        ConversationManager.GetComponent<ConversationSoundManager>().PlayConversationSound(CurrentClip);
    }

    public void Scene6SoundContainerUponContainer()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/PlasticContainerToFloor");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene6SoundContainerRollingToFloor()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/PlasticContainerRollingFloor");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene6SoundManScream()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ManScream1");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene6SoundWomanScream()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/WomanScream3");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene6SoundFlameSparks()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/FlameSparks");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    /// <summary>
    /// Plays the explosion sound and starts the camera shake in one event, so both begin together.
    /// </summary>
    public void Scene6SoundGasExplosion()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/GasExplosion");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
        Scene6CameraShaking();
    }

    public void Scene6SoundGlassesBroken()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/GlassesIsBeingBroken");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene6SoundStuffsBurning()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/StuffsAreBurning");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene6CameraShaking()
    {
        // Only sets the shaketrue flag on the CameraShake component of CameraRig. That component
        // handles the shake itself.
        CameraRig.GetComponent<CameraShake>().shaketrue = true;
    }

    public void Scene7ManTalk1()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC7_Conv_1");
        }
        else
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC7_Conv_1_En");
        }

        ConversationManager.GetComponent<ConversationSoundManager>().PlayConversationSound(CurrentClip);
    }

    public void Scene7ManTalk3()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC7_Conv_3");
        }
        else
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC7_Conv_3_En");
        }

        ConversationManager.GetComponent<ConversationSoundManager>().PlayConversationSound(CurrentClip);
    }

    /// <summary>
    /// The same ChemicalFlowing clip is also played by Scene8SoundChemicalFlowing.
    /// </summary>
    public void Scene7SoundChemicalFlowing()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ChemicalFlowing");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene7SoundContainerToTable()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ContainerToTable");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene7SoundChemicalBoiling()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ChemicalBoiling");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    /// <summary>
    /// Sets speed to 0 instead of disabling the animator, which freezes it at the current frame.
    /// Resetting Scene7Timer means a second call during a pause starts the five seconds over.
    /// </summary>
    public void Scene7Pause5Sec()
    {
        Scene7_1_Animator.speed = 0;
        Scene7Timer = 0;
        Scene7Paused = true;
    }

    public void Scene7SoundContainerRollingFloor2()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ContainerRollingFloor2");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    /// <summary>
    /// Only activates the distortion object. Nothing in this class turns it off again.
    /// </summary>
    public void Scene7DistortionEffectOn()
    {
        Scene7_DistortionEffect.SetActive(true);
    }

    public void Scene7SoundWomanScreaming()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/WomanScream1");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene7SoundManScreaming()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ManScream3");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    /// <summary>
    /// Scene8 has one voice line here, and it chooses its clip the same way as the other scenes.
    /// </summary>
    public void Scene8WomanTalk1()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC8_Conv_1");
        }
        else
        {
            CurrentClip = Resources.Load<AudioClip>("AniSceneConversation/SC8_Conv_1_En");
        }

        ConversationManager.GetComponent<ConversationSoundManager>().PlayConversationSound(CurrentClip);
    }

    /// <summary>
    /// These first Scene8 effect sounds still go through PracticeDefaultManager, as the earlier
    /// scenes do.
    /// </summary>
    public void Scene8SoundContainerToTable()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ContainerToTable");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene8SoundMachineBeep()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/MachineBeep");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene8SoundChemicalFlowing()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ChemicalFlowing");
        PracticeDefaultManager.Instance.PlayEffectSound(CurrentClip);
    }

    /// <summary>
    /// From here on, Scene8 sounds go through Practice8AnimManager.Instance. Each method picks one
    /// of its three methods: PlayEffectSound, PlayEffectSound2 or PlayEffectSound3.
    /// </summary>
    public void Scene8SoundBottleRolling()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/GlassBottleRolling");
        Practice8AnimManager.Instance.PlayEffectSound2(CurrentClip);
    }

    public void Scene8SoundManScream()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ManScream1");
        Practice8AnimManager.Instance.PlayEffectSound2(CurrentClip);
    }

    public void Scene8SoundManScreaming()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ManScream5");
        // ManScream5 and ManGroaning1 use PlayEffectSound. BottleRolling, ManScream1, AcidBurn and
        // TapOpening use PlayEffectSound2.
        Practice8AnimManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene8SoundManGroaning()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/ManGroaning1");
        Practice8AnimManager.Instance.PlayEffectSound(CurrentClip);
    }

    public void Scene8SoundAcidBurn()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/AcidBurn");
        Practice8AnimManager.Instance.PlayEffectSound2(CurrentClip);
    }

    public void Scene8SoundTapOpening()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/TapOpening");
        Practice8AnimManager.Instance.PlayEffectSound2(CurrentClip);
    }

    /// <summary>
    /// This is the only call that uses PlayEffectSound3.
    /// </summary>
    public void Scene8SoundTapStreamFlow()
    {
        CurrentClip = Resources.Load<AudioClip>("AniEffectSound/TapStreamFlow");
        Practice8AnimManager.Instance.PlayEffectSound3(CurrentClip);
    }
}
