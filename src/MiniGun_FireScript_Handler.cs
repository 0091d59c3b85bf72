using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero's minigun. While the fire button is held it shoots every fireRate seconds of game
/// time at the first enemy in range that is still active.
/// </summary>
public class MiniGun_FireScript_Handler : MonoBehaviour
{
	public delegate void BulletsFired(GameObject enemy);
	public delegate void YAxis(int minY, int maxY);

	public static event BulletsFired GunBulletsFired;
	public static event YAxis SetYAxis;

	// Seconds between shots.
	public float fireRate = 0.1f;
	public bool isFiring;

	float shotTimer;
	List<GameObject> enemiesInRange = new List<GameObject>();

	/// <summary>
	/// Pressing or releasing restarts the shot timer, so the first shot comes fireRate seconds
	/// after the press.
	/// </summary>
	public void fireButton_State(bool check)
	{
		isFiring = check;
		shotTimer = 0;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Enemy") && !enemiesInRange.Contains(other.gameObject))
		{
			enemiesInRange.Add(other.gameObject);
		}
	}

	void OnTriggerExit(Collider other)
	{
		enemiesInRange.Remove(other.gameObject);
	}

	void Update()
	{
		if (!isFiring || fireRate <= 0)
		{
			return;
		}

		shotTimer += Time.deltaTime;
		// The small tolerance stops float rounding from costing a shot, e.g. five 0.02 s frames
		// add up to just under 0.1.
		while (shotTimer >= fireRate * 0.999f)
		{
			shotTimer -= fireRate;
			Shoot();
		}
	}

	void Shoot()
	{
		// Destroyed enemies never send OnTriggerExit, so they are dropped here.
		enemiesInRange.RemoveAll(enemy => enemy == null);
		GameObject target = enemiesInRange.Find(enemy => enemy.activeInHierarchy);
		if (target != null && GunBulletsFired != null)
		{
			GunBulletsFired(target);
		}
	}
}
