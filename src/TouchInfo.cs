/*
 * Per-finger touch record: last event, swipe direction, stepped position, stay timing, and
 * previous and current screen zones.
 */
using UnityEngine;
using System;


public class TouchInfo
{
	public ETouchEventType Type;
	public ESwipeDir SwipeDir;
	public Vector2 Pos;
	public Vector2 LastStationaryPoint;
	public float StayTimer;
	
	public int PrevVerticalZone;
	public int PrevHorizontalZone;

	public int CurVerticalZone;
	public int CurHorizontalZone;
}
