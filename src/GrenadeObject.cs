/*
 * Times a fuse from each enable and, once fuseTimeAmt seconds pass, damages the attached
 * ExplosiveObject by one more than its hitPoints.
 */
using UnityEngine;

public class GrenadeObject : MonoBehaviour
{
	[HideInInspector]
	public float fuseTimeAmt;
	float startTime;


	ExplosiveObject ExplosiveObjectComponent;
	WeaponBehavior WeaponBehaviorComponent;
	void Start()
	{
		ExplosiveObjectComponent = GetComponent<ExplosiveObject>();
	}



	void OnEnable()
	{
		startTime = Time.time;
	}

	void Update()
	{
		// Checked every frame, so the damage call repeats while the object stays enabled.
		if ((startTime + fuseTimeAmt) < Time.time)
		{
			ExplosiveObjectComponent.ApplyDamage(ExplosiveObjectComponent.hitPoints + 1f);

		}
	}
}
