using UnityEngine;
using UnityEngine.UI;

public class TotalScoresInterface : MonoBehaviour {

	public Text text;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// This is refreshed every frame so score changes show without an event.
		text.text = GlobalConfig.TOTAL_SCORES.ToString();
	}
}
