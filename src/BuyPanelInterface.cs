/*
 * Works as a purchase prompt. Show displays a cost and hides every NextButton, remembering the one
 * that was active. It then enables either the real or the inactive buy button, depending on
 * whether current scores cover the cost. Buy and Cancel raise their event and then Hide, which
 * restores the remembered button. Shown lets MenuInterface.CanNext block navigation while the
 * panel is up.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPanelInterface : MonoBehaviour
{
    public static BuyPanelInterface Instance;

    public GameObject Panel;
    public GameObject[] NextButton;
    public Text Cost;
    public Button BuyButton;
    public Button BuyButtonInactive;

    public event EmptyEvent OnBuy = ()=> {};
    public event EmptyEvent OnCancel = ()=> {};

    public bool Shown;

    private GameObject currentNextButton;

    void Awake()
    {
        Instance = this;
        Panel.SetActive(false);
    }

    void OnDisable()
    {
    }

	void Update()
    {
	
	}

    public void Show(int cost)
    {
        Shown = true;

        Cost.text = cost.ToString();
        Panel.SetActive(true);

        // The active button is recorded before it is deactivated in the same step. If no button is
        // active, the previously remembered one is kept.
        for (int i = 0; i < NextButton.Length; i++)
        {
            if (NextButton[i].activeSelf)
                currentNextButton = NextButton[i];

            NextButton[i].SetActive(false);
        }

        BuyButton.gameObject.SetActive(GlobalConfig.CanUnlock(cost));
        BuyButtonInactive.gameObject.SetActive(!GlobalConfig.CanUnlock(cost));
    }

    public void Buy()
    {
        OnBuy();
        Hide();
    }

    public void Cancel()
    {
        OnCancel();
        Hide();
    }

    public void Hide()
    {
        Shown = false;
        Panel.SetActive(false);

        if (currentNextButton)
            currentNextButton.SetActive(true);
        else
        {
            for (int i = 0; i < NextButton.Length; i++)
            {
                if (NextButton[i].activeSelf)
                    currentNextButton = NextButton[i];
            }

            if (currentNextButton)
                currentNextButton.SetActive(true);
        }
    }
}
