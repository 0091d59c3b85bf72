/*
 * Moves an underwater vehicle from a joystick. Each physics step, FixedUpdate turns the joystick
 * axes into direction flags and makes the Movable rigidbody kinematic while no flag is set. It
 * then translates and rotates Movable. Movement happens only while underWater is true, and
 * isBoost, set through Boost, drives forward just like the forward flag. Health only goes down
 * through ApplyDamage, never below zero, and is normalized against a per-level maximum.
 */
using UnityEngine;
using CnControls;
using PELDERIX.TransformationRobot;

public class SubmarineController : MonoBehaviour
{
	public float healthLeft;
	/// <summary>
	/// Indexed by the level captured in Start, so it needs at least currentLevel + 1 entries.
	/// </summary>
	public float[] totalHealth;

	int currentLevel;

	public Transform _Shark;
	Animator _sharkAnim;

	public GamePlayManager _GamePlayManager;


	public Transform _rocketTransform;
	public GameObject _rocket;
	public GameObject _rocketButton;

	public float ForwardSpeed;
	public float BackWardSpeed;
	public float turnSpeed;
	public float UpSpeed;
	public float DownSpeed;
	public Rigidbody Submarine;
	public GameObject Movable;

	public SimpleJoystick Joystick;

	public static bool isInRange=false;

	public bool testVar;

	public bool forward = false;
	public bool back = false;
	public bool left = false;
	public bool right = false;
	public bool up = false;
	public bool down = false;
	public bool underWater = false;
	public bool isBoost = false;

	public bool shouldHideButton=true;

	float defaultSpeed;



	void Start ()
	{
		_sharkAnim = _Shark.GetComponent<Animator> ();

		defaultSpeed = ForwardSpeed;
		// The level is read once here, so later changes to GameConstants.currentLevel do not
		// affect normalizeHealth.
		currentLevel = GameConstants.currentLevel;
	}


	public void DownBtnPressed ()
	{


		down = true;

	}

	public void DownBtnReleased ()
	{
		down = false;
	}

	public void  UpBtnPressed()
	{


		up = true;
	}

	public void UpBtnReleased ()
	{
		up = false;
	}

	public void ForwardBtnPressed ()
	{


		forward = true;

	}

	public void ForwardBtnReleased ()
	{
		forward = false;
	}

	public void BackWardBtnPressed ()
	{


		back = true;
	}

	public void BackWardBtnReleased ()
	{
		back = false;
	}

	public void LeftBtnPressed ()
	{


		left = true;
	}


	public void LeftBtnReleased ()
	{

		left = false;
	}

	public void RightBtnPressed ()
	{

		right = true;
	}

	public void RightBtnReleased ()
	{

		right = false;
	}
	void FixedUpdate ()
	{
		// The 0.4 dead zone works like this: 0.3 releases both sides, 0.5 presses right and
		// releases left, so the joystick never sets opposite flags together.
		if (Joystick.horizontalJoyStick_Movement >= 0.4f) {
			RightBtnPressed ();
			LeftBtnReleased ();
		} else if (Joystick.horizontalJoyStick_Movement <= -0.4f) {
			LeftBtnPressed ();
			RightBtnReleased ();
		} else {
			LeftBtnReleased ();
			RightBtnReleased ();
		}

		if (Joystick.verticalJoyStick_Movement >= 0.4f) {
			ForwardBtnPressed ();
			BackWardBtnReleased ();
		} else if (Joystick.verticalJoyStick_Movement <= -0.4f) {
			BackWardBtnPressed ();
			ForwardBtnReleased ();
		} else {
			BackWardBtnReleased ();
			ForwardBtnReleased ();
		}

		// Up and down take part only in this check; MoveProcess and turnProcess do not read them.
		if (!up && !down && !right && !left && !forward && !back) {
			Movable.GetComponent<Rigidbody> ().isKinematic = true;

		} else {
			Movable.GetComponent<Rigidbody> ().isKinematic = false;

		}


		MoveProcess ();
		turnProcess ();
		

	}


	/// <summary>
	/// Translate works in local space scaled by fixedDeltaTime, so speeds are units per second; for
	/// example, ForwardSpeed 10 moves 0.2 units in a 0.02 s step.
	/// </summary>
	public void MoveProcess ()
	{
		if (forward || isBoost) {
			if (underWater) {
				Movable.transform.Translate (Vector3.forward * ForwardSpeed * Time.fixedDeltaTime);

			}

		}

		if (back) {
			if (underWater) {
				Movable.transform.Translate (Vector3.back * BackWardSpeed * Time.fixedDeltaTime);
			}

		}

	}

	/// <summary>
	/// Yaw is in degrees per second around local Y, and left uses the negated angle.
	/// </summary>
	public void turnProcess ()
	{
		if (left) {
			if (underWater) {
				Movable.transform.Rotate (new Vector3 (0, -(turnSpeed * Time.fixedDeltaTime), 0));
			}

		}

		if (right) {
			if (underWater) {
				Movable.transform.Rotate (new Vector3 (0, turnSpeed * Time.fixedDeltaTime, 0));
			}
		}
	}

	public void OnTriggerStay (Collider colinfo)
	{
	}
	public void OnTriggerExit (Collider colinfo)
	{
	}
	public void Boost(bool status){
		isBoost = status;
	}
	/// <summary>
	/// Damage is ignored once the level has failed or completed; for example, 5 health minus 8
	/// damage clamps to 0.
	/// </summary>
	public void ApplyDamage (float damage)
	{

		if (!GameConstants.levelFailed && !GameConstants.levelComplete) {
			healthLeft -= damage;

			if (healthLeft < 0) {
				healthLeft = 0;




			}

		


		}
	}


	/// <summary>
	/// For example, 50 left out of 200 gives 0.25.
	/// </summary>
	public float normalizeHealth ()
	{
		return healthLeft / totalHealth [currentLevel];

	}

}
