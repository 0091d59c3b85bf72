/*
 * Holds two static, parameterless events, LevelCompleteHandler and DisableJoyStick, for listeners
 * to subscribe to.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour
{
	public delegate void LevelComplete();
	public delegate void JoyStickManager();

	public static event LevelComplete LevelCompleteHandler;
	public static event JoyStickManager DisableJoyStick;
}
