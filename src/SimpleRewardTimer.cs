/*
 * Shows the localized reward caption with a countdown to midnight that ends the current
 * DateTracker day, and shows an empty label once less than a second remains.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleRewardTimer : MonoBehaviour {

	Text text;
	System.DateTime nextDay;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
		// Adding the day number to the 1st of the month gives the next midnight; for example, on
		// the 14th this is the 15th at 00:00.
		nextDay = new System.DateTime(DateTracker.Instance.Now.Year, DateTracker.Instance.Now.Month, 1);
		nextDay = nextDay.AddDays(DateTracker.Instance.Now.Day);
	}
	
	// Update is called once per frame
	void Update () {
		text.text = GetText();
	}

	string GetText () {
		System.TimeSpan span = nextDay - DateTracker.Instance.Now;
		if (span.TotalSeconds < 1) return string.Empty;
		return string.Format("{0}: {1:00}:{2:00}:{3:00}", Localizator.GetString(RetentionRewardLogics.LOC_REWARD_KEY), span.Hours, span.Minutes, span.Seconds);
	}
}
