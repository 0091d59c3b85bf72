using UnityEngine;

/// <summary>
/// Trigger at a rescue pick-up point. The player entering it raises OnPickingPosition.
/// </summary>
public class PickUpHandler : MonoBehaviour
{
	public delegate void PickingPosition();

	public static event PickingPosition OnPickingPosition;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			if (OnPickingPosition != null)
			{
				OnPickingPosition();
			}
		}
	}
}
