// Stand-in for the EasyMobileJoystick on-screen joystick component: its image shows while a touch is held on it.
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	public GameObject imageJoystick;
	// The joystick's screen rectangle, in Input.mousePosition's coordinates.
	public Rect screenRect;

	public virtual void Update ()
	{
		imageJoystick.active = Input.GetMouseButton (0) && screenRect.Contains (Input.mousePosition);
	}
}
