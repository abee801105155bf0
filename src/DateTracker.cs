/*
 * Keeps a lazily created singleton that survives scene loads, tracks the current date and reloads
 * the menu scene when the day changes while that scene is open. In the editor, AddDay shifts the
 * observed date forward by whole days.
 */
using System;
using UnityEngine;

public class DateTracker : MonoBehaviour
{
	static DateTracker instance;
	public static DateTracker Instance
	{
		get 
		{
			if(!instance)
			{
				var go = new GameObject("DateTracker");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<DateTracker>();
				instance.Init();
			}
			return instance;
		}
	}

	private int added_days;
	private DateTime trackedDay;
	private DateTime now;
	public DateTime Now
	{
		get { return now; }
	}

	void Init() 
	{
		instance = this;
		trackedDay = DateTime.Now;
		now = trackedDay;
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		now = DateTime.Now;
		if (Application.isEditor) {
			now = now.AddDays(added_days);			
		}
		if (NeedToReload()) {
			Debug.Log (String.Format("New Day! {0:dd.MM.yyyy}", now));
			trackedDay = now;
			if (Application.loadedLevelName == "menu") {
				CustomLevelLoader.LoadLevel("menu");
			}
		}
	}

	bool NeedToReload()
	{
		// Day, month and year are each compared, so a rollover such as Jan 31 to Feb 1 still
		// counts through the month check.
		if(now.Day > trackedDay.Day)
		{
			return true;
		}

		if(now.Month > trackedDay.Month)
		{
			return true;
		}

		if(now.Year > trackedDay.Year)
		{
			return true;
		}

		return false;
	}
	
	public void AddDay()
	{
		added_days++;
	}
}
