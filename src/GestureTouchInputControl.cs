/*
 * Turns touches into a swipe direction and a pressed flag on ControlInput. Update keeps the delta
 * of the last moving touch and the index of the first new touch, JudgeDirection maps a large
 * enough delta to nowDirection, and isPressed is cleared when the touch that set it ends or is
 * cancelled.
 */
using UnityEngine;

public class GestureTouchInputControl : ControlInput {

	private Vector2 touchDeltaPos;
	private int touchMoveIndex = -1;
	private int touchNoneIndex = -1;
	
	void Start()
	{
		nowDirection = GestureTouchDirection.None;
	}
	void Update(){
		if(Input.touchCount > 0)
		{
			for(int i=0;i<Input.touchCount;i++)
			{
				if(Input.GetTouch(i).phase == TouchPhase.Moved){
					touchMoveIndex = i;
					touchDeltaPos = Input.GetTouch(i).deltaPosition;
				}else if(Input.GetTouch(i).phase == TouchPhase.Began && !isPressed)
				{
					touchNoneIndex = i;
					isPressed = true;
				}
			}
		}

		if(Input.touchCount > 0 && touchMoveIndex >= 0 && touchMoveIndex < Input.touchCount)
		{
			touchMoveIndex = -1;
			// Deltas shorter than one unit are ignored, so a finger that barely moves keeps the
			// previous direction.
			if(Vector2.Distance(touchDeltaPos,Vector2.zero)>=1f)
			{
				JudgeDirection();

			}
		}
		if(Input.touchCount > 0 && touchNoneIndex >= 0 && touchNoneIndex < Input.touchCount && isPressed)
		{
			if(Input.GetTouch(touchNoneIndex).phase == TouchPhase.Ended || Input.GetTouch(touchNoneIndex).phase == TouchPhase.Canceled)
			{
				touchNoneIndex = -1;
				isPressed = false;
			}
		}
	}
	void JudgeDirection()
	{
		// The larger axis wins: a delta of (3, -5) has |y| > |x| and y < 0, so it gives Down; when
		// |x| equals |y| no branch matches and nowDirection stays as it was.
		if(touchDeltaPos.y > 0 && Mathf.Abs(touchDeltaPos.y) > Mathf.Abs(touchDeltaPos.x))
		{
			nowDirection = GestureTouchDirection.Up;
		}
		if(touchDeltaPos.y < 0 && Mathf.Abs(touchDeltaPos.y) > Mathf.Abs(touchDeltaPos.x))
		{
			nowDirection = GestureTouchDirection.Down;
		}
		if(touchDeltaPos.x > 0 && Mathf.Abs(touchDeltaPos.x) > Mathf.Abs(touchDeltaPos.y))
		{
			nowDirection = GestureTouchDirection.Right;
		}
		if(touchDeltaPos.x < 0 && Mathf.Abs(touchDeltaPos.x) > Mathf.Abs(touchDeltaPos.y))
		{
			nowDirection = GestureTouchDirection.Left;
		}
	}
}
