/*
 * Turns raw touches into Swipe, Stay and Leaved events, keeping one TouchInfo per finger id in
 * infoDict until that finger lifts. Each frame, Update moves each finger's tracked Pos toward the
 * real touch in fixed grid steps, and those steps trigger swipes and reset the stay timer. Before
 * each event, CalculateZones updates the zones, then DoOnEvent logs the event and invokes OnEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class TouchInterface : MonoBehaviour
{
	[Header("Events")]
	public TouchEvent OnEvent = new TouchEvent();
	
	
	[Header("Settings")]
	public int VerticalSteps = 10;
	public int HorizontalSteps = 20;
	
	public int VerticalZones = 4;
	public int HorizontalZones = 2;
	
	public float MinSwipeDistance = 1;
	public float StayTime = 1;
	
	
	[Header("Testing")]
	public bool UseGUIDebug;
	public Texture TouchDebugImage;
	
	
	Dictionary<int, TouchInfo> infoDict = new Dictionary<int, TouchInfo>();
	
	
	Touch t;
	TouchInfo info;
	
	float d;
	float dx;
	float dy;
	
	float zonesHeight;
	float zonesWidth;
	
	float stepHorizontal;
	float stepVertical;

	// Use this for initialization
	void Start ()
	{
		// This is integer division, so remainders are dropped: a 1920-pixel width gives 960 with 2
		// zones and 96 with 20 steps.
		zonesWidth = Screen.width / HorizontalZones;
		zonesHeight = Screen.height / VerticalZones;
		
		stepHorizontal = Screen.width / HorizontalSteps;
		stepVertical = Screen.height / VerticalSteps;
	}
	
	void DoOnEvent(TouchInfo info)
	{
		Debug.Log(info.Type);
		
		if (info.Type == ETouchEventType.Swipe)
		{
			Debug.Log(info.SwipeDir);
		}
		
		OnEvent.Invoke(info);
	}
	
	void OnGUI()
	{
		if (!UseGUIDebug)
			return;
		
		foreach(TouchInfo info in infoDict.Values)
		{
			// GUI coordinates grow downward while touch positions grow upward, so y is flipped.
			GUI.DrawTexture(new Rect(info.Pos.x, Screen.height - info.Pos.y, 50, 50), TouchDebugImage);
		}
	}
	
	void CheckStay(TouchInfo info)
	{
		// Timing only runs while Pos differs from the point where the last Stay fired, and every
		// step resets StayTimer, so a Stay needs StayTime seconds without a step.
		if (info.Pos != info.LastStationaryPoint)
		{
			if (info.StayTimer > StayTime)
			{
				info.Type = ETouchEventType.Stay;
				info.LastStationaryPoint = info.Pos;
				
				CalculateZones(info);
				DoOnEvent(info);
			}
			else
			{
				info.StayTimer += Time.deltaTime;
			}
		}
	}
	
	void CalculateSwipe(TouchInfo info, ESwipeDir dir)
	{
		// Only the first step after the touch begins, or after a Stay, emits a Swipe; later steps
		// move Pos silently.
		if (info.Type != ETouchEventType.Swipe)
		{
			info.Type = ETouchEventType.Swipe;
			info.SwipeDir = dir;
			
			CalculateZones(info);
			DoOnEvent(info);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		for(int i = 0; i < Input.touchCount; i++)
		{
			t = Input.GetTouch(i);
			
			if (infoDict.ContainsKey(t.fingerId))
			{
				info = infoDict[t.fingerId];
			}
			else
			{
				info = new TouchInfo();
				info.Pos = t.position;
				info.LastStationaryPoint = Vector3.zero;
				
				infoDict.Add(t.fingerId, info);
			}
			
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
			{
				info.Type = ETouchEventType.Leaved;
				
				CalculateZones(info);
				DoOnEvent(info);
				
				info = null;
				infoDict.Remove(t.fingerId);
				
				continue;
			}
			
			// Pos advances at most one step per axis per frame, so a fast drag catches up over
			// several frames.
			if (t.position.x > info.Pos.x + stepHorizontal)
			{
				info.Pos.x += stepHorizontal;
				info.StayTimer = 0;
				
				CalculateSwipe(info, ESwipeDir.ToRight);
			}
			else
			if (t.position.x < info.Pos.x - stepHorizontal)
			{
				info.Pos.x -= stepHorizontal;
				info.StayTimer = 0;
				
				CalculateSwipe(info, ESwipeDir.ToLeft);
			}
			
			if (t.position.y > info.Pos.y + stepVertical)
			{
				info.Pos.y += stepVertical;
				info.StayTimer = 0;
				
				CalculateSwipe(info, ESwipeDir.ToTop);
			}
			else
			if (t.position.y < info.Pos.y - stepVertical)
			{
				info.Pos.y -= stepVertical;
				info.StayTimer = 0;
				
				CalculateSwipe(info, ESwipeDir.ToBottom);
			}
			
			CheckStay(info);
		}
	}
	
	void CalculateZones(TouchInfo info)
	{
		info.PrevVerticalZone = info.CurVerticalZone;
		info.PrevHorizontalZone = info.CurHorizontalZone;
		
		info.CurVerticalZone = GetZone(info.Pos.y, zonesHeight, VerticalZones);
		info.CurHorizontalZone = GetZone(info.Pos.x, zonesWidth, HorizontalZones);
		
	}
	
	int GetZone(float value, float step, int steps)
	{
		for(int i = 0; i < steps; i++)
		{
			// For example, y=700 with 270-pixel zones fails 270 and 540 but passes 810, giving
			// zone 2; values past the last bound become steps-1.
			if (value < (i+1) * step)
				return i;
		}
		
		return steps-1;
	}
}
