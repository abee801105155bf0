/*
 * Runs the car setup screen. It steps through Managers, shows only the chosen car, and loads,
 * edits and saves that car's weapon and armor picks in GlobalConfig, keyed by index. Picking a
 * locked car, weapon or armor opens the shared BuyPanelInterface, and handlers subscribed to its
 * OnBuy and OnCancel events either unlock the item or roll the pick back to the highest unlocked
 * one. Awake reads the last index, and Start fetches the buy panel before SetupCarByCurrentIndex
 * sets Current, which SoftReset and every Set method need. A weapon slot value of -1 means no
 * weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupChanger : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so WeaponSelectorInterface can reach this screen; the last instance to
	/// wake wins.
	/// </summary>
	public static SetupChanger Instance;

	public Button[] LeftCar;
	public Button[] RightCar;

	public Button[] NextButton;

	public Image ArmorSelected;

	public CarManager[] Managers;
	public CarManager Current;

	public Button[] Elements;
	public Button NextFirstWeapon;
	public Button NextSecondWeapon;

	public Image NextFirstWeaponHardlock;
	public Image NextSecondWeaponHardlock;

	public Graphic[] GElements;

	/// <summary>
	/// When set, choosing an unlocked or free car re-enables the controls and hides the buy panel;
	/// when clear, that branch is skipped.
	/// </summary>
	public bool AllSetup;

	/// <summary>
	/// Position in Managers and the key for every per-car read and write in GlobalConfig.
	/// </summary>
	int index;

	BuyPanelInterface buyInterface;

	void Awake () {
		Instance = this;
		LoadCar();
	}

	// Use this for initialization
	void Start () {
		buyInterface = BuyPanelInterface.Instance;
		SetupCarByCurrentIndex();
		SoftReset();
		LoadAttaches();
	}

	void OnDisable () {
		SetupCarByCurrentIndex();
	}

	void OnEnable () {
		if (Current) SoftReset();
	}

	void Update () {
		if (AppleTVHandler.IsOn) return;
		if (Input.GetKeyDown(KeyCode.LeftArrow)) Previous();
		if (Input.GetKeyDown(KeyCode.RightArrow)) Next();
		// Return clicks every active, interactable NextButton, not just the first one found.
		if (Input.GetKeyDown(KeyCode.Return)) {
			for (int i = 0; i < NextButton.Length; i++) {
				if (NextButton[i].gameObject.activeSelf && NextButton[i].interactable) {
					NextButton[i].onClick.Invoke();
				}
			}
		}
	}

	public void Next () {
		// The early returns stop at both ends, so the wrap-around below is never reached.
		// SoftReset runs before the index changes, so the car being left has its locked picks
		// stepped back and saved under its own index.
		if (index == Managers.Length-1) return;
		SoftReset();
		index ++;
		if (index >= Managers.Length) index = 0;
		SetupCarByCurrentIndex();
	}

	public void Previous () {
		if (index == 0) return;
		SoftReset();
		index --;
		if (index < 0) index = Managers.Length-1;
		SetupCarByCurrentIndex();
	}

	void LoadCar () {
		index = GlobalConfig.GetLastCarIndex();
	}

	void LoadAttaches () {
		Current.Setup.FirstWeapon = GlobalConfig.GetFirstWeapon(index);
		Current.Setup.SecondWeapon = GlobalConfig.GetSecondWeapon(index);
		Current.Setup.HasArmor = GlobalConfig.GetArmor(index);
	}

	void SaveAttaches () {
		GlobalConfig.SetFirstWeapon(index, Current.Setup.FirstWeapon);
		GlobalConfig.SetSecondWeapon(index, Current.Setup.SecondWeapon);
		GlobalConfig.SetArmor(index, Current.Setup.HasArmor);
	}

	void ResetAttaches () {
		Current.Setup.FirstWeapon = -1;
		Current.Setup.SecondWeapon = -1;
		Current.Setup.HasArmor = false;
	}

	void SoftReset () {
		// A locked pick is stepped down once and not checked again: a locked weapon 1 becomes 0,
		// and a locked 0 becomes -1.
		if (Current.Setup.FirstWeapon >= 0 && !GlobalConfig.FirstWeaponIsUnlocked(Current, index, Current.Setup.FirstWeapon)) {
			Current.Setup.FirstWeapon --;
		}
		if (Current.Setup.SecondWeapon >= 0 && !GlobalConfig.SecondWeaponIsUnlocked(Current, index, Current.Setup.SecondWeapon)) {
			Current.Setup.SecondWeapon --;
		}
		if (Current.Setup.HasArmor && !GlobalConfig.ArmorIsUnlocked(Current, index)) {
			Current.Setup.HasArmor = false;
		}
		SaveAttaches();
	}

	void SetupCarByCurrentIndex () {
		// Saves the index right away, so the next Awake reopens on this car.
		GlobalConfig.SetLastCarIndex(index);
		for (int i = 0; i < LeftCar.Length; i++) LeftCar[i].interactable = (index > 0);
		for (int i = 0; i < RightCar.Length; i++) RightCar[i].interactable = (index < Managers.Length-1);
		Current = Managers[index];
		for (int i = 0; i < Managers.Length; i ++) {
			Managers[i].gameObject.SetActive(index == i);
		}
		GlobalConfig.SELECTED_CAR = index;
		GlobalConfig.CURRENT_SETUP = Current.Setup;

		// Picks are loaded after CURRENT_SETUP points at Current.Setup and before DoSetup, so the
		// car shown reflects its saved choices.
		LoadAttaches();
		Current.DoSetup();

		// A locked car with a positive cost disables the controls and opens the buy panel; a
		// locked car that costs 0 is treated as owned.
		if (!GlobalConfig.CarIsUnlocked(Current, index) && Current.Setup.CarCost> 0) {
			SetInteractable(false);
			buyInterface.Show(Current.Setup.CarCost);
			buyInterface.OnBuy += HandleOnCarBuy;
			buyInterface.OnCancel += HandleOnCarCancel;
		} else if (AllSetup) {
			SetInteractable(true);
			buyInterface = BuyPanelInterface.Instance;
			buyInterface.OnBuy -= HandleOnCarBuy;
			buyInterface.OnCancel -= HandleOnCarCancel;
			buyInterface.Hide();
		}
		SetHardlocked();
		ArmorSelected.enabled = Current.Setup.HasArmor;
	}

	void SetInteractable (bool state) {
		for (int i = 0; i < Elements.Length; i++) {
			Elements[i].interactable = state;
			// GElements is indexed in step with Elements, so it needs at least as many entries.
			// The controls are hidden by setting alpha to 0, not by deactivating them.
			GElements[i].color = new Color(GElements[i].color.r, GElements[i].color.g, GElements[i].color.b, state ? 1 : 0);
		}
		SetHardlocked();
	}

	void SetHardlocked () {
		// Only weapon slot 0 is checked: if it is locked, the next-weapon button is disabled and
		// its lock image is shown.
		bool firstWeapon0Unlocked = GlobalConfig.FirstWeaponIsUnlocked(Current, index, 0);
		bool secondWeapon0Unlocked = GlobalConfig.SecondWeaponIsUnlocked(Current, index, 0);

		NextFirstWeaponHardlock.gameObject.SetActive(!firstWeapon0Unlocked);
		NextFirstWeapon.interactable = firstWeapon0Unlocked;
		NextSecondWeaponHardlock.gameObject.SetActive(!secondWeapon0Unlocked);
		NextSecondWeapon.interactable = secondWeapon0Unlocked;
	}

	/// <summary>
	/// Drops every OnBuy handler before a new prompt, so a buy confirms only the latest pick;
	/// OnCancel handlers are not removed here.
	/// </summary>
	void Unsubscribe () {
		buyInterface.OnBuy -= HandleOnFWBuy;
		buyInterface.OnBuy -= HandleOnSWBuy;
		buyInterface.OnBuy -= HandleOnABuy;
		buyInterface.OnBuy -= HandleOnCarBuy;
	}

	public void SetFirstWeapon (int wIndex) {
		Current.Setup.FirstWeapon = wIndex;
		SaveAttaches();
		Current.DoSetup();

		// A negative index means no weapon and never opens a prompt.
		if (wIndex >= 0 && !GlobalConfig.FirstWeaponIsUnlocked(Current, index, wIndex)) {
			Unsubscribe();
			// If a prompt is already open, locked picks in the other slots are rolled back first;
			// mode 1 leaves the first weapon slot alone.
			if (buyInterface.Shown) {
				ResetToLast(1);
			}
			// Index 0 is priced by FirstWeapon0Cost, and any higher index by FirstWeapon1Cost.
			buyInterface.Show(Current.Setup.FirstWeapon < 1 ? Current.Setup.FirstWeapon0Cost : Current.Setup.FirstWeapon1Cost);
			buyInterface.OnBuy += HandleOnFWBuy;
			buyInterface.OnCancel += HandleOnFWCancel;
		} else {
			if (buyInterface.Shown) buyInterface.Hide();
			SoundPlayer.Instance.Play("change_weapon", 1f);
		}

		SetHardlocked();
	}

	public void SetSecondWeapon (int wIndex) {
		Current.Setup.SecondWeapon = wIndex;
		SaveAttaches();
		Current.DoSetup();

		if (wIndex >= 0 && !GlobalConfig.SecondWeaponIsUnlocked(Current, index, wIndex)) {
			Unsubscribe();
			if (buyInterface.Shown) {
				ResetToLast(2);
			}
			buyInterface.Show(Current.Setup.SecondWeapon < 1 ? Current.Setup.SecondWeapon0Cost : Current.Setup.SecondWeapon1Cost);
			buyInterface.OnBuy += HandleOnSWBuy;
			buyInterface.OnCancel += HandleOnSWCancel;
		} else {
			if (buyInterface.Shown) {
				buyInterface.OnBuy -= HandleOnSWBuy;
				buyInterface.OnCancel -= HandleOnSWCancel;
				buyInterface.Hide();
			}
			SoundPlayer.Instance.Play("change_weapon", 1f);
		}

		SetHardlocked();
	}

	public void SwitchArmor () {
		SetArmor(!Current.Setup.HasArmor);
	}

	public void SetArmor (bool value) {
		Current.Setup.HasArmor = value;
		SaveAttaches();

		ArmorSelected.enabled = value;

		// Locked armor with a cost of 0 counts as owned and falls through to the last branch.
		if (value && !GlobalConfig.ArmorIsUnlocked(Current, index) && Current.Setup.ArmorCost > 0) {
			Unsubscribe();
			if (buyInterface.Shown) {
				ResetToLast(3);
			}
			buyInterface.Show(Current.Setup.ArmorCost);
			buyInterface.OnBuy += HandleOnABuy;
			buyInterface.OnCancel += HandleOnACancel;
		} else if (!value) {
			if (buyInterface.Shown) {
				ResetToLast(3);
			}
		} else {
			if (buyInterface.Shown) {
				buyInterface.OnBuy -= HandleOnABuy;
				buyInterface.OnCancel -= HandleOnACancel;
				buyInterface.Hide();
			}
			SoundPlayer.Instance.Play("change_weapon", 1f);
		}

		Current.DoSetup();
	}

	void HandleOnFWBuy () {
		SoundPlayer.Instance.Play("weapon_buy", 1f);
		GlobalConfig.UnlockFirstWeapon(Current, index, Current.Setup.FirstWeapon);
		buyInterface.OnBuy -= HandleOnFWBuy;
		buyInterface.OnCancel -= HandleOnFWCancel;
		SetHardlocked();
	}

	void HandleOnFWCancel () {
		// Falls back to the highest unlocked slot of 0 and 1. With only 0 unlocked, res is 0; with
		// neither unlocked, it is -1, and SetFirstWeapon then takes its unlocked path and hides
		// the panel.
		int res = -1;
		for (int i = 0; i < 2; i++) {
			if (GlobalConfig.FirstWeaponIsUnlocked(Current, index, i)) res = i;
		}
		SetFirstWeapon(res);

		buyInterface.OnBuy -= HandleOnFWBuy;
		buyInterface.OnCancel -= HandleOnFWCancel;
	}

	void HandleOnSWBuy () {
		SoundPlayer.Instance.Play("weapon_buy", 1f);
		GlobalConfig.UnlockSecondWeapon(Current, index, Current.Setup.SecondWeapon);
		buyInterface.OnBuy -= HandleOnSWBuy;
		buyInterface.OnCancel -= HandleOnSWCancel;
		SetHardlocked();
	}

	void HandleOnSWCancel () {
		int res = -1;
		for (int i = 0; i < 2; i++) {
			if (GlobalConfig.SecondWeaponIsUnlocked(Current, index, i)) res = i;
		}
		SetSecondWeapon(res);

		buyInterface.OnBuy -= HandleOnSWBuy;
		buyInterface.OnCancel -= HandleOnSWCancel;
	}

	void HandleOnABuy () {
		SoundPlayer.Instance.Play("weapon_buy", 1f);
		// SetHardlocked is not called here, because it only covers the weapon slots.
		GlobalConfig.UnlockArmor(Current, index);
		buyInterface.OnBuy -= HandleOnABuy;
		buyInterface.OnCancel -= HandleOnACancel;
	}

	void HandleOnACancel () {
		SetArmor(false);
		buyInterface.OnBuy -= HandleOnABuy;
		buyInterface.OnCancel -= HandleOnACancel;
	}

	void HandleOnCarBuy () {
		SoundPlayer.Instance.Play("weapon_buy", 1f);
		GlobalConfig.UnlockCar(Current, index);
		buyInterface.OnBuy -= HandleOnCarBuy;
		buyInterface.OnCancel -= HandleOnCarCancel;
		SetInteractable(true);
	}

	void HandleOnCarCancel () {
		// Cancelling goes back to car 0 and then clears that car's picks in memory only; the
		// cleared picks are not saved here.
		index = 0;
		SetupCarByCurrentIndex();
		ResetAttaches();
		buyInterface.OnBuy -= HandleOnCarBuy;
		buyInterface.OnCancel -= HandleOnCarCancel;
	}

	void ResetToLast (int mode) {
		// Mode names the slot the caller is changing (1 first weapon, 2 second weapon, 3 armor).
		// Every other slot holding a locked pick is set back to its highest unlocked value, or
		// armor is turned off.
		if (mode != 1 && !GlobalConfig.FirstWeaponIsUnlocked(Current, index, Current.Setup.FirstWeapon)) {
			int res = -1;
			for (int i = 0; i < 2; i++) {
				if (GlobalConfig.FirstWeaponIsUnlocked(Current, index, i)) res = i;
			}
			SetFirstWeapon(res);
		}

		if (mode != 2 && !GlobalConfig.SecondWeaponIsUnlocked(Current, index, Current.Setup.SecondWeapon)) {
			int res = -1;
			for (int i = 0; i < 2; i++) {
				if (GlobalConfig.SecondWeaponIsUnlocked(Current, index, i)) res = i;
			}
			SetSecondWeapon(res);
		}

		if (mode != 3 && !GlobalConfig.ArmorIsUnlocked(Current, index) && Current.Setup.HasArmor) {
			SetArmor(false);
		}
	}

}
