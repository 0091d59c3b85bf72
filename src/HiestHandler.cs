/*
 * Exposes a static, parameterless ShowLevelObjective event; BuildLevels attaches it to level 7.
 */
using UnityEngine;

public class HiestHandler : MonoBehaviour
{
	public delegate void ShowObjective();

	public static event ShowObjective ShowLevelObjective;
}
