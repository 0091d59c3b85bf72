/*
 * Pulses a TrailRenderer's time length. Every 0.1 seconds it steps time by 0.05 toward 0.1,
 * shrinking while above that value and growing while below it. It flips direction when it reaches
 * the bound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrailEffectManager : MonoBehaviour
{

	TrailRenderer trailRender;
	bool isMoveUp;
	void Start ()
	{
		trailRender = this.gameObject.GetComponent<TrailRenderer> ();
		showTrailEffect ();
	}

	/// <summary>
	/// Each coroutine calls this method again after its wait, so the pulse continues as a chain of
	/// new coroutines rather than a loop.
	/// </summary>
	private void showTrailEffect ()
	{
		if (isMoveUp) {
			StartCoroutine (showTrailNext ());

		} else {
			StartCoroutine (showTrailBack ());
		}
	}

	IEnumerator showTrailBack ()
	{
		if (trailRender.time > 0.1f) {
			trailRender.time -= 0.05f;
		} else {
			isMoveUp = true;
		}

		yield return new WaitForSeconds (0.1f);
		showTrailEffect ();
	}

	IEnumerator showTrailNext ()
	{
		if (trailRender.time < 0.1f) {
			trailRender.time += 0.05f;
		} else {
			isMoveUp = false;
		}

		yield return new WaitForSeconds (0.1f);
		showTrailEffect ();
	}

	void Update ()
	{
	}
}
