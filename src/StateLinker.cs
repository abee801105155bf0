using UnityEngine;
using UnityEngine.UI;

public class StateLinker : MonoBehaviour {

	public NMenu.NMenuState State;

	public Graphic[] Elements;

	// Use this for initialization
	void Start () {
		// After the delay, the component turns itself off if its object is inactive at that
		// moment.
		Invoke("Init", 0.5f);
	}

	void Init () {
		enabled = gameObject.activeSelf;
	}

	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Elements.Length; i ++) {
			// Elements are shown only while the menu is in the linked state.
			Elements[i].enabled = NMenu.Instance.State == State;
		}
	}
}
