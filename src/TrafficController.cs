/*
 * Pauses a spline-following car and stops its wheel animations while a collider tagged Player or
 * Enemy is inside this trigger. Both resume when such a collider leaves.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour
{

	public SWS.splineMove car;
	public Animation[] wheelAnims;

	void OnTriggerEnter (Collider other)
	{
		
		if (other.tag.Equals ("Player") || other.tag.Equals ("Enemy")) {
			Debug.Log ("enter men");
			car.Pause ();

			for (int i = 0; i < wheelAnims.Length; i++) {
				wheelAnims [i].Stop ();
			}
		}
	}

	/// <summary>
	/// Pausing again on every stay step means that if one of two tagged colliders exits and resumes
	/// the car, the one still inside pauses it again on the next step.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (other.tag.Equals ("Player") || other.tag.Equals ("Enemy")) {
			car.Pause ();
			for (int i = 0; i < wheelAnims.Length; i++) {
				wheelAnims [i].Stop ();
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag.Equals ("Player") || other.tag.Equals ("Enemy")) {
			car.Resume ();
			for (int i = 0; i < wheelAnims.Length; i++) {
				wheelAnims [i].Play ();
			}
		}
	}

}
