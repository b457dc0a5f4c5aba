/*
 * Runs a two-step tutorial by holding Global.m_gamePause. Show pauses play and shows the speed-up
 * hint, and a press on that hint resumes play for three seconds. The jump hint then pauses play
 * again until a jump gesture is read.
 */
using UnityEngine;

public class GuideDlg : MonoBehaviour
{
    public Transform speedUpTransform;
    bool isSpeedUp;
    public Transform jumpTransform;
    bool isJump;
    public void Show()
    {
        isSpeedUp = false;
        isJump = false;
        speedUpTransform.gameObject.SetActive(false);
        jumpTransform.gameObject.SetActive(false);

        gameObject.SetActive(true);
        Global.m_gamePause = true;

        speedUpTransform.gameObject.SetActive(true);
        isSpeedUp = true;
        // Cleared so that a direction left over from an earlier gesture cannot end the tutorial at
        // once.
        jumpTransform.GetComponent<ControlInput>().nowDirection = ControlInput.GestureTouchDirection.None;
    }

    void Update()
    {
        if (isSpeedUp && speedUpTransform.GetComponent<ControlInput>().isPressed)
        {
            isSpeedUp = false;
            speedUpTransform.gameObject.SetActive(false);
            Global.m_gamePause = false;

            // An empty tween over three seconds serves only as a timer for the jump step.
            Go.to(transform, 3, new GoTweenConfig()).setOnCompleteHandler(
                    (c) =>
                    {
                        isJump = true;
                        if (!Global.m_gamePause)
                        {
                            Global.m_gamePause = true;
                            jumpTransform.gameObject.SetActive(true);
                        }
                    }
                );
        }
        // Catches the case where the timer finished while something else held the pause: once play
        // resumes, the jump hint takes over.
        if (!Global.m_gamePause && isJump)
        {
            isJump = true;
            Global.m_gamePause = true;
            jumpTransform.gameObject.SetActive(true);
        }
        // Ends the tutorial once a jump gesture has set a direction while the hint holds the pause.
        if (isJump && jumpTransform.GetComponent<ControlInput>().nowDirection != ControlInput.GestureTouchDirection.None
            && Global.m_gamePause)
        {
            isJump = false;
            jumpTransform.gameObject.SetActive(false);
            gameObject.SetActive(false);
            Global.m_gamePause = false;
        }
    }
}
