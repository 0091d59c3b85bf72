/*
 * Exposes a static, parameterless ShowLevelObjective event; BuildLevels attaches it to level 10.
 */
using UnityEngine;

public class AmbulanceHandler : MonoBehaviour
{
	public delegate void ShowObjective();

	public static event ShowObjective ShowLevelObjective;
}
