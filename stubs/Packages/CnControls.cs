// Stand-in for the CN Controls on-screen joystick package (CnControls.SimpleJoystick). There is no touch
// screen: the host sets the two axes directly (-1..1).
using UnityEngine;

namespace CnControls
{
	public class SimpleJoystick : MonoBehaviour
	{
		public float horizontalJoyStick_Movement;
		public float verticalJoyStick_Movement;
	}
}
