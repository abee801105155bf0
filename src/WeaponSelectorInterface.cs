using UnityEngine;

public enum WeaponSet {
	First,
	Second,
}

public class WeaponSelectorInterface : MonoBehaviour {

	public WeaponSet Type;
	public int Index;
	public GameObject SelectedElement;
	public WeaponStatsInterface Stats;

	bool state = false;
	CarManager prevC;
	CarManager c;

	void Awake () {
		SelectedElement.SetActive(false);
	}

	void Update () {
		if (SetupChanger.Instance && SetupChanger.Instance.Current) {
			c = SetupChanger.Instance.Current;
			state = (Type == WeaponSet.First) ? (c.Setup.FirstWeapon == Index) : (c.Setup.SecondWeapon == Index);
			// The marker is refreshed on selection change or car change, so the stats follow the
			// newly shown car.
			if (state != SelectedElement.activeSelf || (prevC != null && prevC != c)) {
				SelectedElement.SetActive(state);
				// Index -1 means no weapon, so the stats keep their last value.
				if (Index >= 0 && state) {
					Stats.Value = (Type == WeaponSet.First) ?  c.FirstWeapon.HeatShooter.Damage : c.SecondWeapon.ClipsShooter.BulletPrefab.GetComponent<Bullet>().Damage;
				}
			}
			prevC = c;
		}
	}

	public void Click () {
		if (Type == WeaponSet.First) SetupChanger.Instance.SetFirstWeapon(Index);
		if (Type == WeaponSet.Second) SetupChanger.Instance.SetSecondWeapon(Index);
	}
}
