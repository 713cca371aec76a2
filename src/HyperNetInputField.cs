/*
 * Wraps a TMP input field that submits its text as a promo code through HyperNetActions. When a
 * claim succeeds, the field shows the reply text, and it is cleared each time it is enabled.
 */
using System;
using UnityEngine;
using TMPro;
using RensaVia.NetPromo;

[RequireComponent(typeof(TMP_InputField))]
public class HyperNetInputField : MonoBehaviour
{
    TMP_InputField _inputField;
    public TMP_InputField inputField
    {
        get
        {
            if (_inputField == null)
            {
                _inputField = GetComponent<TMP_InputField>();
            }

            return _inputField;
        }
    }

    private void Awake()
    {
        NetState.SuccesfullPromoEvent += HandleReward;
    }

    private void OnDestroy()
    {
        NetState.SuccesfullPromoEvent -= HandleReward;
    }

    public void HandleReward(Reward reward)
    {
        inputField.text = reward.reply;
    }

    void OnEnable()
    {
        inputField.text = string.Empty;
    }

    public void CallPromoCode()
    {
        // Without a HyperNetActions instance the press does nothing, not even the special-code
        // call below.
        if(HyperNetActions.instance == null)
        {
            return;
        }

        // Compared in lower case; this code also calls HyperKiip before the normal claim is sent.
        if(inputField.text.ToLower() == "kiipdaily")
        {
            HyperKiip.CreateMoment("daily_reward");
        }

        HyperNetActions.instance.CallPromoCode(inputField.text);
    }
}
