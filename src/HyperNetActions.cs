/*
 * Claims promo codes. The code is normalised and posted with a device id to the reward service,
 * and the reply goes to NetState, whose success event this class turns into coins or gems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RensaVia.NetPromo;

public class HyperNetActions : MonoBehaviour
{
    public static HyperNetActions instance;

    private void Awake()
    {
        // Only the instance grants rewards, so a second one never pays a code twice.
        if(instance == null)
        {
            instance = this;
            NetState.SuccesfullPromoEvent += HandleReward;
        }
    }

    private void OnDestroy()
    {
        NetState.SuccesfullPromoEvent -= HandleReward;
    }

    public void HandleReward(Reward reward)
    {

        // Each bundle is credited in turn. A type matching COINS in any letter case, such as
        // coins, adds coins; any other type, including unknown ones, adds gems.
        for (int i = 0; i < reward.bundles.Length; i++)
        {
            if (reward.bundles[i].reward_type.ToUpper() == eRewardType.COINS.ToString())
            {
                Inventory.AddCoins(reward.bundles[i].quantity);
            }
            else
            {
                Inventory.AddGem(reward.bundles[i].quantity);
            }
        }

    }

    public void CallPromoCode(string promoCode)
    {
        // A null or empty code starts no request.
        if (!string.IsNullOrEmpty(promoCode))
        {
            StartCoroutine(CallPromoCodeRutine(promoCode));
        }
    }

    IEnumerator CallPromoCodeRutine(string key, string uuid = "")
    {
        // Example: " Summer Sale " becomes "summersale". The uuid falls back to the device id,
        // since CallPromoCode passes none.
        key = NetState.SlugKey(key);
        uuid = string.IsNullOrEmpty(uuid) ? UnityEngine.SystemInfo.deviceUniqueIdentifier : uuid;

        WWWForm form = new WWWForm();
        form.AddField("uuid", uuid);
        form.AddField("reward", key);
        WWW www = new WWW(NetState.URL, form);
        yield return www;

        if (www.error != null)
        {
            NetState.FailedCall(www.error);
        }
        else
        {
            NetState.SuccesfullCall(www.text);
        }
    }




}
