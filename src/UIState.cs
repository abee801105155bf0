/*
 * Pairs a UI state with the object shown while it is current.
 */
using UnityEngine;

[System.Serializable]
public class UIState
{
	public EState State;
	public GameObject Obj;
}
