/*
 * Turns keyboard, joystick and Apple TV remote presses into menu navigation: each frame Update
 * routes back presses to ProcessBack and confirm presses to ProcessNext, which choose an action
 * from the UIController state and the NMenu settings state. Both handlers use the controller
 * cached in Start, so a UIController must sit on the same GameObject.
 */
using UnityEngine;

public class MenuNavigation : MonoBehaviour {
	
    private UIController controller;

	void Start () {
        controller = GetComponent<UIController>();
	}
	
	// Update is called once per frame
	void Update () {
	    
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ProcessBack();
        }

        if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            ProcessBack();
        }
        
        if (Input.GetKeyDown(KeyCode.Return))
        {
            ProcessNext();
        }

        if (AppleTVHandler.IsPlay())
        {
            ProcessNext();
        }
	}

    /// <summary>
    /// Back steps through the select screens in reverse (mode to level, level to car, car to
    /// start); on any other state it only closes the settings overlay if open.
    /// </summary>
    void ProcessBack()
    {
        if (controller.CurrentState == EState.MenuCarSelect)
        {
            controller.ChangeState(EState.MenuStart);
        }
        else if (controller.CurrentState == EState.MenuLevelSelect)
        {
            controller.ChangeState(EState.MenuCarSelect);
        }
        else if (controller.CurrentState == EState.MenuModeSelect)
        {
            controller.ChangeState(EState.MenuLevelSelect);
        }
        else if(NMenu.Instance.State == NMenu.NMenuState.Settings)
        {
            NMenu.Instance.OnBackButton_Click();
        }
    }

    void ProcessNext()
    {
        // The settings overlay opens over the start screen, so confirm there leaves settings first.
        if (controller.CurrentState == EState.MenuStart && NMenu.Instance.State != NMenu.NMenuState.Settings)
        {
            MenuInterface.Instance.PlayButton_Click();
        }
        else if (controller.CurrentState == EState.MenuCarSelect)
        {
            // Car, level and mode select all advance through the same MenuInterface.Next call.
            MenuInterface.Instance.Next();
        }
        else if (controller.CurrentState == EState.MenuLevelSelect)
        {
            MenuInterface.Instance.Next();
        }
        else if (controller.CurrentState == EState.MenuModeSelect)
        {
            MenuInterface.Instance.Next();
        }

        else if(NMenu.Instance.State == NMenu.NMenuState.Settings)
        {
            NMenu.Instance.OnBackButton_Click();
        }
    }

}
