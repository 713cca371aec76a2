using System;
using UnityEngine;
using TMPro;

/// <summary>
/// Modal yes/no prompt; the last Awake sets the static instance, and each Ask replaces the
/// callbacks of any earlier question.
/// </summary>
public class GenericConfirmation : MonoBehaviour
{
    public static GenericConfirmation instance;
    [SerializeField] GameObject confirmation;
    [SerializeField] TextMeshProUGUI questionLabel;
    Action ConfirmCall;
    Action NegateCall;

    private void Awake()
    {
        instance = this;
    }

    public void Ask(string question, Action confirmCallback, Action negateCallback = null)
    {
        questionLabel.text = question;
        ConfirmCall = confirmCallback;
        NegateCall = negateCallback;
        confirmation.SetActive(true);
    }

    public void Confirm()
    {
        // The dialog is hidden before the callback runs, so a callback that calls Ask again leaves
        // the new dialog showing.
        confirmation.SetActive(false);
        if (ConfirmCall != null)
        {
            ConfirmCall.Invoke();
        }
    }

    public void Negate()
    {
        // As in Confirm, the dialog is hidden before the callback runs, so a callback that calls
        // Ask again leaves the new dialog showing.
        confirmation.SetActive(false);
        if (NegateCall != null)
        {
            NegateCall.Invoke();
        }
    }
}
