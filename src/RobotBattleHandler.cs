using UnityEngine;

/// <summary>
/// On the endless levels' level object. Sends the kill target and then asks for the objective.
/// </summary>
public class RobotBattleHandler : MonoBehaviour
{
	public delegate void EnemiesToKill(int enemyToKill);
	public delegate void ShowObjective();

	public static event EnemiesToKill SetEnemiesToKill;
	public static event ShowObjective ShowLevelObjective;

	public int enemiesToKill;

	void OnEnable()
	{
		if (SetEnemiesToKill != null)
		{
			SetEnemiesToKill(enemiesToKill);
		}

		if (ShowLevelObjective != null)
		{
			ShowLevelObjective();
		}
	}
}
