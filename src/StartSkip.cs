using UnityEngine;

public class StartSkip : MonoBehaviour {

	/// <summary>
	/// Static, so it survives scene reloads. Every load after the first jumps straight to car
	/// selection.
	/// </summary>
	static bool no_first = false;

	// Use this for initialization
	void Start () {
		if (no_first) {
			GetComponent<UIController>().ChangeState(EState.MenuCarSelect);
		} else no_first = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
