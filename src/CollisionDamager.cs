/*
 * Turns collisions with tagged objects into damage on the owning car's Destroyable and spawns an
 * impact effect at the first contact point. Damage scales with relative speed and is clamped. Only
 * a Player-tagged collider passes the player car as the dealer, so only the player's armor bonus
 * can apply.
 */
using UnityEngine;
using PathologicalGames;

public class CollisionDamager : MonoBehaviour
{
	[Header("Manager")]
	public CarManager Manager;

	[Header("Parameters")]
	public string[] CollideTags = new string[] { "Static", "Bot", "Player" };

	[Header("Dynamic")]
	public float MinVelocity = 2.5f;
	public float VelocityCoeff = 0.5f;
	public int MinDamage = 1;
	public int MaxDamage = 15;

	public GameObject DamagePrefab;

	[HideInInspector]
	public Destroyable HPObject;
	Renderer _objectRenderer;

	// Use this for initialization
	void Awake()
	{
		HPObject = Manager.DestroyableObject;
		_objectRenderer = Manager.ObjectRenderer;
	}
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	void OnCollisionEnter(Collision other)
	{
		if(CheckTag(other.gameObject.tag))
		{
			float speed = other.relativeVelocity.magnitude;

			CarManager dealer = null;
			if(other.gameObject.tag == "Player")
			{
				dealer = CarManager.PlayerInstance;
			}

			if(speed > MinVelocity)
			{
				// At 20 units/s with a coefficient of 0.5 this deals 10 damage; at 40 units/s it
				// would be 20 but is clamped to 15.
				HPObject.DecreaseHP((int)Mathf.Clamp(speed * VelocityCoeff, MinDamage, MaxDamage), dealer, true);
			}

			if(DamagePrefab)
			{
				// The effect is skipped when the car's renderer is off-screen, but it still spawns
				// when there is no renderer.
				if(_objectRenderer && !_objectRenderer.isVisible) return;

				GameObject go = DamagePrefab.Spawn (other.contacts[0].point, transform.rotation);
				go.transform.parent = ScenePlaces.Instance.Particles;
			}
		}
	}

	bool CheckTag(string ctag)
	{
		for(int i=0, cnt = CollideTags.Length; i<cnt; i++)
		{
			if(CollideTags[i] == ctag)
			{
				return true;
			}
		}

		return false;
	}	
}
