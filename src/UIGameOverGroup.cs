/*
 * Game over panel that, when shown, also writes 1 to PlayerPrefs under CardsKey.
 */
using UnityEngine;

public class UIGameOverGroup : UIGroup
{
    
    [SerializeField]
    public GameObject continueAd;

    [SerializeField]
    public GameObject continueFathers;

    public string CardsKey = "FirstRun_ContinueHide";

    public override void EnableGroup()
    {
        base.EnableGroup();
        PlayerPrefs.SetInt(CardsKey, 1);

    }


}
