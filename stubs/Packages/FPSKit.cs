// Stand-in for the first-person shooter kit (CameraControl, InputControl, FPSRigidBodyWalker, FPSPlayer,
// ExplosiveObject, WeaponBehavior, CharacterDamage): the fields the game touches and hit-point bookkeeping;
// no movement, weapons, ragdolls or effects.
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public GameObject playerObj;
}

public class InputControl : MonoBehaviour
{
	public bool crouchHold;
}

public class FPSRigidBodyWalker : MonoBehaviour
{
	public bool climbing, noClimbingSfx, crouchState, jumpBtn;
	public float inputY, landStartTime;
}

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100;

	public void ApplyDamage(float damage, Transform attacker, bool isMeleeAttack)
	{
		hitPoints = Mathf.Max(0, hitPoints - damage);
	}
}

public class ExplosiveObject : MonoBehaviour
{
	public float hitPoints = 50;
	public bool exploded;

	// At zero hit points it explodes once and its object is switched off.
	public void ApplyDamage(float damage)
	{
		if (exploded)
		{
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0)
		{
			exploded = true;
			Debug.Log(gameObject.name + " exploded");
			gameObject.SetActive(false);
		}
	}
}

public class WeaponBehavior : MonoBehaviour
{
}

public class CharacterDamage : MonoBehaviour
{
	public delegate void EnemyDied();
	public static event EnemyDied EnemyKilled;

	public float hitPoints = 100;
	public bool dead;

	// Dies once at zero hit points: raises EnemyKilled and switches its object off.
	public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion, Rigidbody hitBody, float bodyHitPoint)
	{
		if (dead)
		{
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0)
		{
			dead = true;
			if (EnemyKilled != null)
			{
				EnemyKilled();
			}
			gameObject.SetActive(false);
		}
	}
}
