/*
 * Forwards presses and releases of one tk2d button to the car controls object as SendMessage
 * calls, whose method names are set in pressMsg and releaseMSg.
 */
using UnityEngine;

public class ButtonSteer : MonoBehaviour
{
	public tk2dButton SteerButton;

	public GameObject CarControls;

	public string pressMsg;

	public string releaseMSg;

	private void OnEnable()
	{
		SteerButton.ButtonDownEvent += ButtonPressed;
		SteerButton.ButtonUpEvent += ButtonReleased;
	}

	/// <summary>
	/// Unsubscribing here means a disabled component no longer sends messages for button events.
	/// </summary>
	private void OnDisable()
	{
		SteerButton.ButtonDownEvent -= ButtonPressed;
		SteerButton.ButtonUpEvent -= ButtonReleased;
	}

	private void ButtonPressed(tk2dButton source)
	{
		CarControls.SendMessage(pressMsg);
	}

	private void ButtonReleased(tk2dButton source)
	{
		CarControls.SendMessage(releaseMSg);
	}
}
