/*
 * Runs an in-game tutorial's finger hints. Start shows the hint holder and the tap hint, and logs
 * a tutorial-start analytics row. Each hint method hides every entry in fingerSwipeSignal before
 * showing one by index, so only one hint is visible at a time. DisableAllSwipeAnimation ends the
 * tutorial: it hides the tutorial objects, sets the global flags, and logs completion. Analytics
 * rows are comma-joined strings that are added only when Global.flurryEventList exists.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
    public GooglePlayGameServiceManager googlePlayService;
    public MenuSystem menuSystem;
    /// <summary>
    /// Index 0 is tap, 1 swipe right, 2 swipe left and 3 swipe back, so the array needs at least
    /// four entries.
    /// </summary>
    public GameObject[] fingerSwipeSignal;
    /// <summary>
    /// Indexes 3, 4 and 7 are used, so the array needs at least eight entries.
    /// </summary>
    public Collider[] swipeCollider;
    public GameObject fingerSwipeObj;
    public GameObject ColliderObj;

    public GameObject leftGround;
    public AchievementScript achievementScript;
    void Start()
    {

        fingerSwipeObj.SetActive(true);
        TapDownAnimation();

        //Start Tutorial
        if (Global.flurryEventList != null)
        {
            Global.flurryEventList.Add(
                EventName.Gameplay_Tutorial_Start + "," +
                ProductDetail_1.TUTORIAL_START + "," +
                ProductDetail_2.EMPTY + "," +
                ProductDetail_3.EMPTY + "," +
                ProductDetail_4.EMPTY + "," +
                ProductDetail_5.EMPTY + "," +
                CurrencyDelta.EMPTY + "," +
                CurrencyBalance.EMPTY
                );
        }
    }


    public void TapDownAnimation()
    {
        StopAllAnimation();
        fingerSwipeSignal[0].SetActive(true);
    }

    public void SwipeRightAnimation()
    {
        StopAllAnimation();
        fingerSwipeSignal[1].SetActive(true);
    }

    public void SwipeLeftAnimation()
    {
        StopAllAnimation();
        fingerSwipeSignal[2].SetActive(true);
    }

    public void SwipeBackAnimation()
    {
        StopAllAnimation();
        fingerSwipeSignal[3].SetActive(true);
    }

    public void StopAllAnimation()
    {
        foreach (GameObject obj in fingerSwipeSignal)
        {
            obj.SetActive(false);
        }
    }

    public void ChipTutorialAnimation()
    {
        swipeCollider[3].enabled = false;
        swipeCollider[4].enabled = false;
        swipeCollider[7].enabled = true;
        // This skips StopAllAnimation, so it changes only these two hints and leaves any other
        // visible hint as it is.
        fingerSwipeSignal[3].SetActive(false);
        fingerSwipeSignal[0].SetActive(true);
    }

    public void DisableAllSwipeAnimation()
    {
        leftGround.SetActive(false);
        fingerSwipeObj.SetActive(false);
        ColliderObj.SetActive(false);

        Global.isTutorial = true;
        // Each field is padded to two digits and there is no date part, so 9:05:03 gives
        // "09-05-03".
        Global.tutorialEndTime = string.Format("{0:00}-{1:00}-{2:00}", System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
        // The isTutorial flag and the end time are already set when this check runs.
        achievementScript.CheckForTutorialComplete();


        //Complete Tutorial
        if (Global.flurryEventList != null)
        {
            Global.flurryEventList.Add(
                EventName.Gameplay_Tutorial_Complete + "," +
                ProductDetail_1.TUTORIAL_COMPLETE + "," +
                ProductDetail_2.TUTORIAL_START_TIME + "," +
                ProductDetail_3.TUTORIAL_COMPLETE_TIME + "," +
                ProductDetail_4.EMPTY + "," +
                ProductDetail_5.EMPTY + "," +
                CurrencyDelta.EMPTY + "," +
                CurrencyBalance.EMPTY
                );
        }
    }
}
