/*
 * Awake publishes this component as the static instance, sharing its isTigerPunched flag.
 */
using UnityEngine;

public class ZeeAnimatorHandler : MonoBehaviour
{
	public static ZeeAnimatorHandler instance;

	public bool isTigerPunched;

	void Awake()
	{
		instance = this;
	}
}
