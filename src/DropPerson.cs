/*
 * Exposes a static, parameterless OnDropingPosition event; BuildLevels attaches it to level 13.
 */
using UnityEngine;

public class DropPerson : MonoBehaviour
{
	public delegate void DropingPosition();

	public static event DropingPosition OnDropingPosition;
}
