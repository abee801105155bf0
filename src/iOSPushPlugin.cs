/*
 * Holds inspector data for scheduled push messages: test date fields, message texts, custom dated
 * events, a periodic start interval, a log list and static load and date fields.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CustomEvent {
    public string Id = "event1";
    public int Year;
    public int Month;
    public int Day;
    
    public System.DateTime Date
    {
        get
        {
            // An event fires at 18:00 on its date; an invalid Year, Month or Day makes this getter
            // throw.
            return (new System.DateTime(Year, Month, Day, 18, 0, 0));
        }
    }

    public string Text;
}

public class iOSPushPlugin : MonoBehaviour {

    [Header("Settings")]
    public bool TestMode;
    public int TestYear;
    public int TestMonth;
    public int TestDay;
    public string[] Texts;

    [Header("Custom")]
    public CustomEvent[] Customs;

    static bool loaded;
    [Header("Periodicals")]
	public int StartDaysInterval = 1;

    public List<string> Logs = new List<string>();

    private static string currentDate = string.Empty;
}
