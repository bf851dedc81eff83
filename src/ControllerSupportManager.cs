using UnityEngine;

/// <summary>
/// Remembers what the player last used: the mouse, the keyboard or a controller.
/// </summary>
public class ControllerSupportManager : SingletonMono<ControllerSupportManager>
{
	public enum InputType
	{
		Mouse,
		Keyboard,
		Controller,
	}

	public InputType LastInputType;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			LastInputType = InputType.Mouse;
		}
		else if (Input.GetKeyDown(KeyCode.JoystickButton0))
		{
			LastInputType = InputType.Controller;
		}
		else if (Input.anyKeyDown)
		{
			LastInputType = InputType.Keyboard;
		}
	}
}
