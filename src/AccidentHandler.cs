/*
 * Exposes a static, parameterless ShowLevelObjective event; BuildLevels attaches it to level 6.
 */
using UnityEngine;

public class AccidentHandler : MonoBehaviour
{
	public delegate void ShowObjective();

	public static event ShowObjective ShowLevelObjective;
}
