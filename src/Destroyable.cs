/*
 * Holds a car's hit points and raises events when it takes damage or reaches zero. DecreaseHP
 * clamps HP at zero. On death it spawns a corpse and fires OnDestroy; otherwise it fires
 * OnGetDamage. It then updates NormalizedValue for IFilledValue readers. Enabling or disabling the
 * component restores full HP.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class CarManagerEvent : UnityEngine.Events.UnityEvent<CarManager> { }

public class Destroyable : MonoBehaviour, IFilledValue
{
	[Header("Manager")]
	public CarManager Manager;

	[Header("Objects")]
	public GameObject Corpse;

	[Header("Interaction")]
	public bool GodMode;
	public int CurrentHP;
	public int MaxHP;

	[Header("Interface")]
	public CarManagerEvent OnGetDamage;
	public CarManagerEvent OnDestroy;

	[HideInInspector]
	public Renderer ObjectRenderer;

	float nvalue;
	public float NormalizedValue
	{
		get { return nvalue; }
	}

	void Awake()
	{
		ObjectRenderer = Manager.ObjectRenderer;
	}

	void OnDisable ()
	{
		CurrentHP = MaxHP;
		nvalue = 1f;
	}

	void OnEnable ()
	{
		CurrentHP = MaxHP;
		nvalue = 1f;
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void DecreaseHP(int Damage, CarManager dealer = null, bool melee = false)
	{
		if(GodMode) return;

		if(dealer && melee && dealer.Setup.HasArmor)
		{
			// Armor on the dealing car multiplies melee damage, so 10 with ArmorDamageAdd of 1.5
			// becomes 15, truncated to an int.
			Damage = (int)(Damage * dealer.Setup.ArmorDamageAdd);
		}

		CurrentHP -= Damage;
		CurrentHP = Mathf.Max(0, CurrentHP);

		if(CurrentHP == 0)
		{
			if(Corpse)
			{
				Corpse.Spawn(transform.position, transform.rotation);
			}

			if(OnDestroy != null)
			{
				OnDestroy.Invoke(dealer);
			}
		}
		else
		{
			if (OnGetDamage != null)
			{
				OnGetDamage.Invoke(dealer);
			}
		}

		// HP is cast to float before dividing, so 30 of 120 gives 0.25.
		nvalue = (float)CurrentHP / MaxHP;
	}
}
