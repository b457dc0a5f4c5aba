/*
 * Maps sideways device tilt onto two ControlInput targets. Each FixedUpdate scales
 * Input.acceleration.x into rightInput or leftInput, caps it at that side's maxValue and zeroes
 * the other side. The pointer callbacks set the pressed state and value on the ControlInput they
 * are given.
 */
using UnityEngine;

public class GravitySensorControl : ControlInput
{
	public void OnPointerDown(GravitySensorControl mainInput)
	{
		mainInput.isPressed = true;
		// A press sets inputValue to maxValue and a release back to 0, unless simulate is on.
		if (!simulate)
		{
			mainInput.inputValue = mainInput.maxValue;
		}
	}

	public void OnPointerUp(GravitySensorControl mainInput)
	{
		mainInput.isPressed = false;
		if (!simulate)
		{
			mainInput.inputValue = 0;
		}
	}

	private void FixedUpdate()
	{
		this.UpdateGravitySensor();
	}

	private void UpdateGravitySensor()
	{
		// Readings within ±0.01 count as level and zero both sides. With maxValue 1 and
		// maxGravitySensorAngle 0.5, an x of 0.3 gives 0.6, while 0.7 gives 1.4, which is capped
		// at 1.
		if (Input.acceleration.x > 0.01)
		{
			rightInput.inputValue = Input.acceleration.x * (rightInput.maxValue / Global.Instance.maxGravitySensorAngle);//手机往左是负的,往右是正的
			// The cap follows the sign of maxValue, so a negative maxValue is limited from below.
			if ((rightInput.maxValue > 0 && rightInput.inputValue > rightInput.maxValue)||(rightInput.maxValue < 0 && rightInput.inputValue < rightInput.maxValue))
			{
				rightInput.inputValue = rightInput.maxValue;
			}
			leftInput.inputValue = 0;
		}
		else if(Input.acceleration.x < -0.01)
		{
			// The reading is negated so a left tilt, which is negative, scales the same way as a
			// right tilt.
			leftInput.inputValue = -Input.acceleration.x * (leftInput.maxValue / Global.Instance.maxGravitySensorAngle);
			if ((leftInput.maxValue > 0 && leftInput.inputValue > leftInput.maxValue)||(leftInput.maxValue < 0 && leftInput.inputValue < leftInput.maxValue))
			{
				leftInput.inputValue = leftInput.maxValue;
			}
			rightInput.inputValue = 0;
		}else{
			leftInput.inputValue = 0;
			rightInput.inputValue = 0;
		}

	}

	public ControlInput leftInput;

	public ControlInput rightInput;

	public float deltaPerSecond = 0.5f;

	public bool simulate = true;
}
