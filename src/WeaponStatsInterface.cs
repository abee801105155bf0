using UnityEngine;

public class WeaponStatsInterface : MonoBehaviour {

	public RectTransform Bar;
	public int Value = 0;
	public float Coeff = 1;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// Bar width equals Value times Coeff. For example, 25 damage with Coeff 2 gives 50 units.
		Bar.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Value * Coeff);
	}
}
