using UnityEngine;

public class CarStatsInterface : MonoBehaviour
{
    public RectTransform Bar;
    public float Coeff;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (SetupChanger.Instance &&
            SetupChanger.Instance.Current)
        {
            // Recomputed every frame: 200 MaxHP with Coeff 0.5 gives a width of 100.
            Bar.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                SetupChanger.Instance.Current.DestroyableObject.MaxHP * Coeff);
        }
	}
}
