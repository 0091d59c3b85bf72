using UnityEngine;

/// <summary>
/// On a health pack. HeroControllerExtension adds amountToAdd when the hero touches it.
/// </summary>
public class ZeeHealthPackHandler : MonoBehaviour
{
	public float amountToAdd;
}
