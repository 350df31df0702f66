/*
 * Animation event handlers that hide the notification popup when its animation ends. The custom
 * one also starts the achievement's hide coroutine by name.
 */
using UnityEngine;

public class NotificationAnimator : MonoBehaviour {

	public GameObject notificationPopup;
	public AchievementScript achievement;

	public void OnFinishCustomeNotificationAnimation()
	{
		notificationPopup.SetActive(false);
		achievement.StartCoroutine("HideAchievementPopup");
	}

	public void OnFinishPrinterNotificationAnimation()
	{
		notificationPopup.SetActive(false);
	}
}
