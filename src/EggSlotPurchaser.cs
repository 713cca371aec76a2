/*
 * Confirmation dialog for buying an extra egg slot with gems. The price depends on the
 * unlocked-slot count stored in PlayerPrefs. A successful purchase raises that count, marks the
 * new slot unlocked and hands its number to any callback. A failed payment opens the shop. Either
 * answer hides the dialog.
 */
using UnityEngine;
using TMPro;
using System;

public class EggSlotPurchaser : MonoBehaviour
{

    [SerializeField]
    private TextMeshProUGUI pricelabel;

    /// <summary>
    /// Indexed by the unlocked count, which this table covers from 0 to 4; e.g. 2 unlocked slots
    /// cost 60 gems.
    /// </summary>
    int[] slotPrices = new int[] { 10, 30, 60, 100, 100 };

    int currentPrice
    {
        get
        {
            return slotPrices[PlayerPrefs.GetInt("EGGSLOTS_UNLOCKED_COUNT")];
        }
    }

    void OnEnable()
    {

        if(pricelabel == null)
        {
            pricelabel = GetComponentInChildren<TextMeshProUGUI>(true);
        }

        pricelabel.text = LanguageWizard.GetGameText(Google2u.GameTexts.rowIds.general_unlock)+"\n"+currentPrice + "<sprite=1>";
    }


    int IDToPurchase;
    Action<int> PurchasedCallBack;

    public void Trigger(int ID)
    {
        IDToPurchase = ID;
        gameObject.SetActive(true);
    }

    public void TriggerWCall(int ID, Action<int> callback)
    {
        IDToPurchase = ID;
        gameObject.SetActive(true);
        PurchasedCallBack = callback;
    }

    public BFD_Slot bfdSlot;

    public void YesAnswer()
    {
        if (Inventory.PurchaseWithGems(currentPrice))
        {
            bfdSlot.EnableBFD(RefreshEggs);

            PlayerPrefs.SetInt("EGGSLOTS_UNLOCKED_COUNT", PlayerPrefs.GetInt("EGGSLOTS_UNLOCKED_COUNT") + 1);

            // The key uses the count after the increment, e.g. 0 becomes 1 and slot 1 is marked.
            PlayerPrefs.SetInt("UNLOCKED_ EGGFRIEND_" + PlayerPrefs.GetInt("EGGSLOTS_UNLOCKED_COUNT"), 1);

            if(PurchasedCallBack != null)
            {
                PurchasedCallBack(PlayerPrefs.GetInt("EGGSLOTS_UNLOCKED_COUNT"));
                // Cleared after use so a later purchase does not reuse it.
                PurchasedCallBack = null;
            }
        }
        else
        {

            CanvasManager.instance.EnableShop();

        }
        gameObject.SetActive(false);
    }

    public void RefreshEggs()
    {
        EggsManager.instance.CheckEggs();
    }

    public void NoAnswer()
    {
        gameObject.SetActive(false);
        PurchasedCallBack = null;
    }
}
