using UnityEngine;
using UnityEngine.UI;

public class TotalProgressInterface : MonoBehaviour {

	public int Levels = 4;

	// Use this for initialization
	void Start () {
		GetComponent<Text>().text = GetText();
	}

	string GetText () {
		int res = 0;
		for (int i = 0; i < Levels; i++) {
			res += GlobalConfig.GetLevelProgress(i);
		}
		// Each level counts at most 2 progress points. For example, 6 points over 4 levels gives
		// 6/8, which is 75%.
		return (((float)res / (Levels*2)) * 100).ToString() + "%";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
