/*
 * Each weapon choice button checks whether its Index is the current car's pick for its slot,
 * toggles its highlight, sends that weapon's damage to the stats bar, and on Click passes Index to
 * SetupChanger.
 */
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
	CarManager prevCar;
	CarManager car;

	void Awake () {
		SelectedElement.SetActive(false);
	}

	void Update () {
		if (SetupChanger.Instance && SetupChanger.Instance.Current) {
			car = SetupChanger.Instance.Current;
			state = (Type == WeaponSet.First) ? (car.Setup.FirstWeapon == Index) : (car.Setup.SecondWeapon == Index);
			// It also refreshes when the car changes, so the stats update even when the highlight
			// state stays the same.
			if (state != SelectedElement.activeSelf || (prevCar != null && prevCar != car)) {
				SelectedElement.SetActive(state);
				if (Index >= 0 && state) {
					Stats.Value = (Type == WeaponSet.First) ?  car.FirstWeapon.HeatShooter.Damage : car.SecondWeapon.ClipsShooter.BulletPrefab.GetComponent<Bullet>().Damage;
				}
			}
			prevCar = car;
		}
	}

	public void Click () {
		if (Type == WeaponSet.First) SetupChanger.Instance.SetFirstWeapon(Index);
		if (Type == WeaponSet.Second) SetupChanger.Instance.SetSecondWeapon(Index);
	}
}
