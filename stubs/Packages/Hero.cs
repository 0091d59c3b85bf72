// Stand-in for the flying hero controller package (HeroCtrl, HeroCamera, ShakeCamera): flight, pick-up and
// carry states as flags, simple walking from the h/v axes and a decaying camera shake; no animator or physics.
using UnityEngine;

public class HeroCtrl : MonoBehaviour
{
	public delegate void FlyingStopped();
	public static event FlyingStopped RobotFlyingStopped;

	// Input axes, -1..1.
	public float h, v;
	// doFly is the flight state itself: true while flying.
	public bool doFly, doCombat;
	public float speed = 5;
	public bool pickingUp;
	public bool carryingPerson;

	public bool PlayerState()
	{
		return doFly;
	}

	public void StartFlying()
	{
		doFly = true;
	}

	public void StopFlying()
	{
		doFly = false;
		if (RobotFlyingStopped != null)
		{
			RobotFlyingStopped();
		}
	}

	public void PickUpPerson()
	{
		SetPickUpAnimValue(true);
	}

	public void SetPickUpAnimValue(bool value)
	{
		pickingUp = value;
	}

	// Switches between the normal and the carrying animator.
	public void ChangeAnimator()
	{
		carryingPerson = !carryingPerson;
	}

	void Update()
	{
		transform.Translate(new Vector3(h, 0, v) * speed * Time.deltaTime);
	}
}

public class HeroCamera : MonoBehaviour
{
	public float minAngleY, maxAngleY;
}

public class ShakeCamera : MonoBehaviour
{
	public float shakeIntensity;
	// Intensity lost per second.
	public float shakeDecay = 0.5f;
	public bool shaking;

	public void DoShake()
	{
		shaking = true;
	}

	void Update()
	{
		if (shaking)
		{
			shakeIntensity -= shakeDecay * Time.deltaTime;
			if (shakeIntensity <= 0)
			{
				shakeIntensity = 0;
				shaking = false;
			}
		}
	}
}
