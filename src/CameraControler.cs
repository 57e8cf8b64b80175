/*
 * Moves and turns this object's transform from player input. In free mode WASD moves it and the
 * mouse turns it, with roll cleared every frame; otherwise it circles the world origin while
 * facing it.
 */
using UnityEngine;

public class CameraControler : MonoBehaviour {

    private Vector2 mpDelta;

    public float TranslationSpeed = 0.1f;
    public float RotationSpeed = 1.0f;
    public bool FreeCamera = true;

	// Use this for initialization
	void Start () {
        // The cursor is locked and hidden so mouse motion arrives only as axis deltas.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
	
	// Update is called once per frame
	void Update () {

        if (FreeCamera)
        {
            if (Input.GetKey(KeyCode.W))
            {
                transform.Translate(Vector3.forward * TranslationSpeed);
            }

            if (Input.GetKey(KeyCode.A))
            {
                transform.Translate(Vector3.left * TranslationSpeed);
            }

            if (Input.GetKey(KeyCode.D))
            {
                transform.Translate(Vector3.right * TranslationSpeed);
            }

            if (Input.GetKey(KeyCode.S))
            {
                transform.Translate(Vector3.back * TranslationSpeed);
            }

            mpDelta = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));


            // Mouse Y is negated so that pushing the mouse up pitches the view up, while X yaws.
            transform.Rotate(new Vector3(-mpDelta.y, mpDelta.x, 0) * RotationSpeed);


            Quaternion tempQuternion = transform.rotation;
            Vector3 tempEular = tempQuternion.eulerAngles;
            // Pitch and yaw applied in local space build up roll over frames, so zeroing the z
            // Euler angle keeps the horizon level.
            tempEular.z = 0;
            tempQuternion.eulerAngles = tempEular;
            transform.rotation = tempQuternion;
        }
        else
        {
            // Each frame it steps 0.01 units along its own right axis and then faces the origin
            // again, so it traces a circle around the origin.
            transform.Translate(Vector3.right * 0.01f);
            transform.LookAt(Vector3.zero);
        }

    }
}
