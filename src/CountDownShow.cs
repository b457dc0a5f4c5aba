/*
 * Plays the pre-race countdown. Show hides every digit object in nums, rewinds to the first one,
 * starts the "GameStart" sound and enables the component so that Update runs. While the game is
 * not paused, Update starts one digit at a time through ShowNum, and each digit's tween chain
 * hands control back by re-arming startCountDown. After the last digit the sound stops and Hide
 * sends START_GAME, so the race begins only once the whole sequence has played.
 */
using UnityEngine;
using System.Collections.Generic;

public class CountDownShow : BasePopupUI
{
    private int idxNum = 0;
    public List<GameObject> nums;

    public override void Show()
    {
        base.Show();

        if (!isSavedOriginalPos)
            isSavedOriginalPos = true;

        foreach (GameObject num in nums)
        {
            num.SetActive(false);
        }
        idxNum = 0;
        startCountDown = true;
        // Update runs only while the component is enabled; Hide turns it off again.
        enabled = true;

        IceEngine.Patterns.Facade.Instance.SendNotification(Notifications.PLAY_SOUND, "GameStart");
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
        enabled = false;
        IceEngine.Patterns.Facade.Instance.SendNotification(Notifications.START_GAME);
    }

    private void Update()
    {
        if (!parentEnabled)
            parentEnabled = true;
        if (!Global.m_gamePause && startCountDown)
            ShowNum();
    }

    bool startCountDown;
    static bool isSavedOriginalPos = false;

    private void ShowNum()
    {
        // Cleared first so that later Update calls do not start a second digit while this one
        // animates; the pause check in Update is made only between digits.
        startCountDown = false;

        nums[idxNum].SetActive(true);//enable for tween
        Transform trans = nums[idxNum].transform; 
        Vector3 pos = trans.position;
        UISprite sp = trans.GetComponent<UISprite>();
        sp.alpha = 1;
        Go.to(trans, 0.6f, new GoTweenConfig()
            .position(pos)
            .setEaseType(GoEaseType.BounceOut)
            .onComplete((c) =>
            {
                Go.to(sp, 0.3f, new GoTweenConfig()
                    .floatProp("alpha", 0)
                    .onComplete((cc) =>
                        {
                            trans.gameObject.SetActive(false);//change the next obj

                            startCountDown = true;
                            // With three digits, each takes a 0.6 s bounce plus a 0.3 s fade,
                            // about 2.7 s in all before Hide.
                            idxNum++;
                            if (idxNum >= nums.Count)
                            {
                                startCountDown = false;
                                IceEngine.Patterns.Facade.Instance.SendNotification(
                                    Notifications.STOP_SOUND, "GameStart");
                                Hide();
                            }
                        })
                    );
            })
        );
    }
}
