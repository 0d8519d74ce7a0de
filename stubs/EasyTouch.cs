// Stand-in for the EasyTouch joystick package. Touch and Release are the host's touch device.
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickMoveHandler (MovingJoystick move);
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveHandler On_JoystickMoveEnd;

	public void Touch (Vector2 axis)
	{
		On_JoystickMove?.Invoke (new MovingJoystick { joystickName = name, joystickAxis = axis });
	}

	public void Release ()
	{
		On_JoystickMoveEnd?.Invoke (new MovingJoystick { joystickName = name });
	}
}
