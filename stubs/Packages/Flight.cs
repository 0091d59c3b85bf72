// Stand-in for the jet flight kit (FlightSystem, DamageManager): the jet flies straight ahead at Speed;
// no steering, physics or damage effects.
using UnityEngine;

public class FlightSystem : MonoBehaviour
{
	public float Speed = 20;

	void Update()
	{
		transform.Translate(Vector3.forward * Speed * Time.deltaTime);
	}
}

public class DamageManager : MonoBehaviour
{
	public int HP = 100;
}
