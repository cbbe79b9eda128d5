/*
 * Hides the daily reward button's glare and notification and stops its shake loop. This happens at
 * start when today's reward was already claimed, or when DailyRewardController calls
 * ClearNotification.
 */
using System;
using UnityEngine;

public class RewardButtonController : MonoBehaviour
{
	public GameObject Glare;
	public GameObject Notification;
	public FacebookTremidinha Tremidinha;
	public DailyRewardController Daily;

	void Start ()
	{
		if (Daily.LastDay == DateTime.Today)
		{
			ClearNotification();
		}
	}

	public void ClearNotification()
	{
		Glare.SetActive(false);
		Notification.SetActive(false);
		Tremidinha.StopAllCoroutines();
	}
	
	void Update () {
		
	}
}
