using UnityEngine;

/// <summary>
/// One control the mount reads: a held button (isPressed), an analog value up to maxValue, or a swipe
/// direction. NGUI's OnPress sets isPressed for on-screen buttons such as SpeedDown.
/// </summary>
public class ControlInput : MonoBehaviour
{
	public enum GestureTouchDirection
	{
		None,
		Up,
		Down,
		Left,
		Right
	}

	[HideInInspector]
	public bool isPressed;
	[HideInInspector]
	public float inputValue;
	public float maxValue = 1f;
	[HideInInspector]
	public GestureTouchDirection nowDirection;

	void OnPress(bool pressed)
	{
		isPressed = pressed;
	}
}
