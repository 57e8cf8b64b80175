/*
 * Plays an opening sequence. On enable it marks a UI as open, puts CharacterCamera at a fixed pose
 * and starts counting AnimationTimer. After EndTime seconds, Update starts AnimationFading.
 * AnimationFading fades out, hides the first child and the Bip001 object under the second child,
 * moves the camera and its parent to fixed poses, calls SetInit on the parent's
 * PC_CharacterManager, fades back in, and finally reports success through CheckIsClear.
 * WaitingRotation zeroes the camera parent's rotation once UI_IsOpen turns false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scen8MainAnimobj : DefaultObj
{
    public float AnimationTimer;
    public GameObject CharacterCamera;
    public float EndTime = 16f;

    protected bool IsanimationStarted;
    private float _fadeDuration = 3f;

    protected override void OnEnable()
    {
        // OnEnable does not reset AnimationTimer, so time counted before a re-enable carries over.
        base.OnEnable();
        EndTime = 16f;
        IsanimationStarted = true;
        Manager.Instance.UI_IsOpen = true;

        CharacterCamera.transform.position = new Vector3(-9.402132f, 4.4347f, -0.4895663f);
        CharacterCamera.transform.rotation = (Quaternion.Euler(28.362f, -71.576f, 0f));

        StartCoroutine(WaitingRotation());
    }

    protected IEnumerator WaitingRotation()
    {
        yield return new WaitUntil(() => Manager.Instance.UI_IsOpen == false);
        CharacterCamera.transform.parent.rotation = Quaternion.Euler(0f, 0f, 0f);
    }

    public override void CheckIsClear()
    {
        CheckObjAnswerDelegate(this.gameObject, true);
    }

    void Update()
    {
        if (IsanimationStarted)
        {
            AnimationTimer += Time.deltaTime;
        }

        // Clearing IsanimationStarted right after starting the coroutine makes the fade start
        // once; for example, with EndTime 16 it starts on the first frame where the timer exceeds
        // 16.
        if (IsanimationStarted && AnimationTimer > EndTime)
        {
            StartCoroutine(AnimationFading());
            IsanimationStarted = false;
        }
    }
    protected virtual void AnimationPlayed() { }

    protected IEnumerator AnimationFading()
    {
        yield return new WaitForSeconds(0.3f);
        var setFading = PracticeDefaultManager.Instance.GetComponent<Scen8_Fading>();
        setFading.fadeSpeed = 0.2f;
        setFading.BeginFade(1);
        // The scene changes below happen between the two waits on setFading.IsEnd, after the first
        // BeginFade call has finished.
        yield return new WaitUntil(() => setFading.IsEnd == true);

        setFading.BeginFade(-1);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).Find("Bip001").gameObject.SetActive(false);
        CharacterCamera.transform.localPosition = new Vector3(0, 1.803f, 0);
        CharacterCamera.transform.localRotation = Quaternion.Euler(32.5f, 0, 0);

        CharacterCamera.transform.parent.position = new Vector3(-12.77091f, 1.329f, -0.0237801f);
        CharacterCamera.transform.parent.rotation = Quaternion.Euler(0, 0, 0);

        CharacterCamera.transform.parent.GetComponent<PC_CharacterManager>().SetInit();
        yield return new WaitUntil(() => setFading.IsEnd == true);

        CheckIsClear();
    }
}
