/*
 * Each frame, shows the attached Image only while NMenu.Instance.State is Normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeHandler : MonoBehaviour
{
    private Image img;

    void Start()
    {
        img = GetComponent<Image>();
    }

    void Update()
    {
        img.enabled = NMenu.Instance.State == NMenu.NMenuState.Normal;
    }
}
