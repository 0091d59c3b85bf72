/*
 * Holds a static, parameterless ShowLevelObjective event for listeners to subscribe to.
 */
using UnityEngine;

public class PersonHitHandler : MonoBehaviour
{
	public delegate void ShowObjective();

	public static event ShowObjective ShowLevelObjective;
}
