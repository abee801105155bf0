using UnityEngine;

public class ObjectLinker : MonoBehaviour {

	public GameObject[] Linked;

	void Awake () {
		// If the component starts disabled, the linked objects are hidden at load so they match
		// its state.
		if (this.enabled) return;
		for (int i = 0; i < Linked.Length; i++) Linked[i].SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
		if (!this.enabled) return;
		// Linked objects are shown and hidden together with this component.
		for (int i = 0; i < Linked.Length; i++) Linked[i].SetActive(true);
	}

	void OnDisable () {
		for (int i = 0; i < Linked.Length; i++) Linked[i].SetActive(false);
	}
}
