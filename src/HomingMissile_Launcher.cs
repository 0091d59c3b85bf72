using UnityEngine;

/// <summary>
/// The rocket spawned by LauncherMechanics_Handler. It flies forward and reports the first enemy
/// it touches; the listener destroys it through DestroyGameobject.
/// </summary>
public class HomingMissile_Launcher : MonoBehaviour
{
	public delegate void RocketHit(GameObject enemy, HomingMissile_Launcher launcher);

	public static event RocketHit RocketFired;

	public float speed = 50f;

	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Enemy"))
		{
			if (RocketFired != null)
			{
				RocketFired(other.gameObject, this);
			}
		}
	}

	public void DestroyGameobject()
	{
		Destroy(gameObject);
	}
}
