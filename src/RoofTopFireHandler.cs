/*
 * Holds a static, parameterless ShowLevelObjective event for listeners to subscribe to.
 */
using UnityEngine;

public class RoofTopFireHandler : MonoBehaviour
{
	public delegate void ShowObjective();

	public static event ShowObjective ShowLevelObjective;
}
