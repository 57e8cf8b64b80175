using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

/// <summary>
/// Both components are fetched with GetComponent in Start, so these attributes make Unity add them
/// when missing.
/// </summary>
[RequireComponent(typeof (CharacterController))]
[RequireComponent(typeof (AudioSource))]
public class PC_CharacterManager : MonoBehaviour
{
	[SerializeField] private bool m_IsWalking;
	[SerializeField] private float m_WalkSpeed;
	[SerializeField] private float m_RunSpeed;
	/// <summary>
	/// Scales the speed term of the step and head-bob rate while running; walking uses 1, so
	/// smaller values make running steps longer.
	/// </summary>
	[SerializeField] [Range(0f, 1f)] private float m_RunstepLenghten;
	[SerializeField] private float m_JumpSpeed;
	[SerializeField] private float m_StickToGroundForce;
	[SerializeField] private float m_GravityMultiplier;
	[SerializeField] private PC_MouseLock m_MouseLock;
	[SerializeField] private bool m_UseFovKick;
	[SerializeField] private FOVKick m_FovKick = new FOVKick();
	[SerializeField] private bool m_UseHeadBob;
	[SerializeField] private CurveControlledBob m_HeadBob = new CurveControlledBob();
	[SerializeField] private LerpControlledBob m_JumpBob = new LerpControlledBob();
	[SerializeField] private float m_StepInterval;
	[SerializeField] private AudioClip[] m_FootstepSounds;    // an array of footstep sounds that will be randomly selected from.
	[SerializeField] private AudioClip m_JumpSound;           // the sound played when character leaves the ground.
	[SerializeField] private AudioClip m_LandSound;           // the sound played when character touches back on ground.

	private Camera m_Camera;
	private bool m_Jump;
	private float m_YRotation;
	private Vector2 m_Input;
	private Vector3 m_MoveDir = Vector3.zero;
	private CharacterController m_CharacterController;
	private CollisionFlags m_CollisionFlags;
	private bool m_PreviouslyGrounded;
	private Vector3 m_OriginalCameraPosition;
	private float m_StepCycle;
	private float m_NextStep;
	private bool m_Jumping;
	private AudioSource m_AudioSource;

	public bool IsActiveTopUI = false;

	private static PC_CharacterManager _instance;

	public float CameraShakeValue = 0.5f;

	/// <summary>
	/// Looks up the scene object named "[PC_Character]" once and caches it; returns null, with a
	/// warning, while no such object exists.
	/// </summary>
	public static PC_CharacterManager Instance
	{
		get
		{
			if (_instance == null)
			{
				var obj = GameObject.Find("[PC_Character]");

				if (obj != null)
				{
					_instance = obj.GetComponent<PC_CharacterManager>();
				}
				else
				{
					Debug.LogWarning("Object is null");
				}
			}
			return _instance;
		}
	}

	// Use this for initialization
	private void Start()
	{
		m_CharacterController = GetComponent<CharacterController>();
		m_Camera = Camera.main;
		m_OriginalCameraPosition = m_Camera.transform.localPosition;
		m_FovKick.Setup(m_Camera);
		m_HeadBob.Setup(m_Camera, m_StepInterval);
		m_StepCycle = 0f;
		// With the cycle at zero this is zero, so the first footstep sounds as soon as the cycle
		// moves past zero.
		m_NextStep = m_StepCycle/2f;
		m_Jumping = false;
		m_AudioSource = GetComponent<AudioSource>();
		m_MouseLock.Init(transform, m_Camera.transform);
	}

	public Vector3 GetCameraPostion()
	{
		return m_Camera.transform.position;
	}

	public Camera GetCamera()
	{
		return m_Camera;
	}

	// Update is called once per frame
	private void Update()
	{
		// The right mouse button toggles the top UI and re-applies the cursor lock to match.
		if (Input.GetMouseButtonDown(1))
		{
			IsActiveTopUI = !IsActiveTopUI;
			SetCursorLocked();
		}

		if (!IsActiveTopUI && !Manager.Instance.UI_IsOpen)
		{
			RotateView();
		}

		// Just landed: play the jump bob and landing sound, and drop any fall speed so the next
		// airborne stretch starts from zero.
		if (!m_PreviouslyGrounded && m_CharacterController.isGrounded)
		{
			StartCoroutine(m_JumpBob.DoBobCycle());
			PlayLandingSound();
			m_MoveDir.y = 0f;
			m_Jumping = false;
		}
		// Left the ground without jumping, such as walking off an edge; gravity then builds from
		// zero instead of from the stick-to-ground push.
		if (!m_CharacterController.isGrounded && !m_Jumping && m_PreviouslyGrounded)
		{
			m_MoveDir.y = 0f;
		}

		m_PreviouslyGrounded = m_CharacterController.isGrounded;
	}


	private void PlayLandingSound()
	{
		m_AudioSource.clip = m_LandSound;
		m_AudioSource.Play();
		// Delays the next footstep by half a cycle unit after landing.
		m_NextStep = m_StepCycle + .5f;
	}


	private void FixedUpdate()
	{
		if (!IsActiveTopUI && !Manager.Instance.UI_IsOpen)
		{
			float speed;
			GetInput(out speed);
			// always move along the camera forward as it is the direction that it being aimed at
			Vector3 desiredMove = transform.forward * m_Input.y + transform.right * m_Input.x;

			// get a normal for the surface that is being touched to move along it
			RaycastHit hitInfo;
			// The ground normal lets ProjectOnPlane bend the move along slopes; the result is
			// normalized, so slope does not change horizontal speed.
			Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
				m_CharacterController.height/2f, Physics.AllLayers, QueryTriggerInteraction.Ignore);
			desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;

			m_MoveDir.x = desiredMove.x*speed;
			m_MoveDir.z = desiredMove.z*speed;


			if (m_CharacterController.isGrounded)
			{
				// A constant downward push keeps isGrounded true on slopes and steps.
				m_MoveDir.y = -m_StickToGroundForce;

				if (m_Jump)
				{
					m_MoveDir.y = m_JumpSpeed;
					PlayJumpSound();
					m_Jump = false;
					m_Jumping = true;
				}
			}
			else
			{
				// Gravity accumulates only while airborne.
				m_MoveDir += Physics.gravity*m_GravityMultiplier*Time.fixedDeltaTime;
			}
			m_CollisionFlags = m_CharacterController.Move(m_MoveDir*Time.fixedDeltaTime);

			ProgressStepCycle(speed);
			UpdateCameraPosition(speed*CameraShakeValue);
		}

		m_MouseLock.UpdateCursorLock();
	}


	private void PlayJumpSound()
	{
		m_AudioSource.clip = m_JumpSound;
		m_AudioSource.Play();
	}


	/// <summary>
	/// Example: velocity 5, walk speed 5 and fixedDeltaTime 0.02 give (5 + 5×1)×0.02 = 0.2 per
	/// tick; with a step interval of 5 that is one footstep every 25 ticks, or half a second.
	/// </summary>
	private void ProgressStepCycle(float speed)
	{
		if (m_CharacterController.velocity.sqrMagnitude > 0 && (m_Input.x != 0 || m_Input.y != 0))
		{
			m_StepCycle += (m_CharacterController.velocity.magnitude + (speed*(m_IsWalking ? 1f : m_RunstepLenghten)))*
			               Time.fixedDeltaTime;
		}

		if (!(m_StepCycle > m_NextStep))
		{
			return;
		}

		m_NextStep = m_StepCycle + m_StepInterval;

		PlayFootStepAudio();
	}


	/// <summary>
	/// Plays only on the ground. m_FootstepSounds must hold at least two clips, because with one
	/// clip the random index is 1 and out of range.
	/// </summary>
	private void PlayFootStepAudio()
	{
		if (!m_CharacterController.isGrounded)
		{
			return;
		}
		// pick & play a random footstep sound from the array,
		// excluding sound at index 0
		int n = Random.Range(1, m_FootstepSounds.Length);
		m_AudioSource.clip = m_FootstepSounds[n];
		m_AudioSource.PlayOneShot(m_AudioSource.clip);
		// move picked sound to index 0 so it's not picked next time
		m_FootstepSounds[n] = m_FootstepSounds[0];
		m_FootstepSounds[0] = m_AudioSource.clip;
	}


	/// <summary>
	/// speed arrives pre-scaled by CameraShakeValue, so a run speed of 10 × 0.5 gives 5. While
	/// moving on the ground the head-bob curve sets the position; otherwise the height returns to
	/// its start value. The jump-bob offset is subtracted in both cases.
	/// </summary>
	private void UpdateCameraPosition(float speed)
	{
		if (!m_UseHeadBob)
		{
			return;
		}
		Vector3 newCameraPosition;
		if (m_CharacterController.velocity.magnitude > 0 && m_CharacterController.isGrounded)
		{
			m_Camera.transform.localPosition =
				m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude +
				                    (speed*(m_IsWalking ? 1f : m_RunstepLenghten)));
			newCameraPosition = m_Camera.transform.localPosition;
			newCameraPosition.y = m_Camera.transform.localPosition.y - m_JumpBob.Offset();
		}
		else
		{
			newCameraPosition = m_Camera.transform.localPosition;
			newCameraPosition.y = m_OriginalCameraPosition.y - m_JumpBob.Offset();
		}
		m_Camera.transform.localPosition = newCameraPosition;
	}


	private void GetInput(out float speed)
	{
		// Read input
		var horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
		var vertical = CrossPlatformInputManager.GetAxis("Vertical");

		bool waswalking = m_IsWalking;

		// Holding Left Shift runs; any other state walks.
		m_IsWalking = !Input.GetKey(KeyCode.LeftShift);
		// On standalone builds, walk/run speed is modified by a key press.
		// keep track of whether or not the character is walking or running
		speed = m_IsWalking ? m_WalkSpeed : m_RunSpeed;

		// set the desired speed to be walking or running
		m_Input = new Vector2(horizontal, vertical);

		// normalize input if it exceeds 1 in combined length:
		if (m_Input.sqrMagnitude > 1)
		{
			m_Input.Normalize();
		}

		// handle speed change to give an fov kick
		// only if the player is going to a run, is running and the fovkick is to be used
		if (m_IsWalking != waswalking && m_UseFovKick && m_CharacterController.velocity.sqrMagnitude > 0)
		{
			// StopAllCoroutines also cancels a jump-bob cycle started in Update on this component.
			StopAllCoroutines();
			StartCoroutine(!m_IsWalking ? m_FovKick.FOVKickUp() : m_FovKick.FOVKickDown());
		}
	}

	private void RotateView()
	{
		m_MouseLock.LookRotation(transform, m_Camera.transform);
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Rigidbody body = hit.collider.attachedRigidbody;
		// dont move the rigidbody if the character is on top of it
		if (m_CollisionFlags == CollisionFlags.Below)
		{
			return;
		}

		if (body == null || body.isKinematic)
		{
			return;
		}
		// The impulse is a tenth of the character's velocity, so 5 m/s gives 0.5.
		body.AddForceAtPosition(m_CharacterController.velocity*0.1f, hit.point, ForceMode.Impulse);
	}

	/// <summary>
	/// The top menu passes whether it is open: the cursor locks only while it is closed and no UI is open.
	/// </summary>
	public void SetCursorLocked(bool IsTopMenuOpen)
	{
		m_MouseLock.SetCursorLock((!Manager.Instance.UI_IsOpen && !IsTopMenuOpen));
	}

	public void SetCursorLocked()
	{
		// Because | binds tighter than &&, this passes true only when neither the top UI nor the
		// manager UI is open.
		m_MouseLock.SetCursorLock((!IsActiveTopUI && !Manager.Instance.UI_IsOpen | !Manager.Instance.UI_IsOpen));
	}

	/// <summary>
	/// Re-reads the current body and camera rotations as the look base.
	/// </summary>
	public void SetInit()
	{
		m_MouseLock.Init(transform, m_Camera.transform);
	}
}
