/*
 * Handles the Android back button. Listeners of the static event are told first. Then the topmost
 * hide element on the shared stack whose GameObject is still active gets the press. Only when no
 * such element is left does a close-app dialog open. Inactive elements are dropped from the stack
 * lazily, at the moment the button is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class AndroidBackButtonState
{
    public delegate void AndroidBackButtonEvent();

    public static event AndroidBackButtonEvent AndroidBackButtonPressedEvent;

    public static Stack<AndroidBackButtonHideElement> elementStack = new Stack<AndroidBackButtonHideElement>();

    public static void BackButtonPressed()
    {
        if (AndroidBackButtonPressedEvent != null)
        {
            AndroidBackButtonPressedEvent();
        }

        // Discards entries whose GameObject is inactive, so a closed panel left on the stack never
        // swallows a press. For example, with stack [A active, B inactive] and B on top, B is
        // popped and A gets CallEvents.
        while (elementStack.Count > 0 && !elementStack.Peek().gameObject.activeSelf)
        {
            elementStack.Pop();
        }

        if (elementStack.Count > 0)
        {
            AndroidBackButtonHideElement element = elementStack.Peek();
            element.CallEvents();
        }
        else
        {
            // lockMessage stops a second press from opening another dialog while one is showing;
            // OnDialogClose clears it whatever the result.
            if (!lockMessage)
            {

                msg = AndroidDialog.Create(
        "Close app",
        "ReallyCloseApp?");
                msg.ActionComplete += OnDialogClose;
                lockMessage = true;
            }
        }
    }

    public static bool lockMessage = false;

    public static AndroidDialog msg;
    static System.Action<AndroidDialogResult> dialogCallback;

    static void OnDialogClose(AndroidDialogResult result)
    {
        lockMessage = false;


        switch (result)
        {
            case AndroidDialogResult.YES:
                Application.Quit();
                break;
            case AndroidDialogResult.NO:
                Debug.Log("No button pressed");
                break;
        }

    }
}
