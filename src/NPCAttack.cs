using UnityEngine;

/// <summary>
/// On an enemy. Attack is called by the attack animation event and asks listeners to take damage
/// from the player's health.
/// </summary>
public class NPCAttack : MonoBehaviour
{
	public delegate void PlayerHealth(float damage);

	public static event PlayerHealth ConsumePlayerHealth;

	public float damage;

	public void Attack()
	{
		if (ConsumePlayerHealth != null)
		{
			ConsumePlayerHealth(damage);
		}
	}
}
