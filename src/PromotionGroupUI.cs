/*
 * Fills and shows a promotion panel for a store product ID. The coin and gem rows show only when
 * their offer is above zero.
 */
using UnityEngine;
using DoozyUI;
using UnityEngine.UI;
using TMPro;
using Google2u;

public class PromotionGroupUI : UIGroup {

    [SerializeField] HyperStore.StoreProduct storeProduct;
    [SerializeField] TextMeshProUGUI tittleLabel;
    [SerializeField] TextMeshProUGUI[] descriptionObjets;
    [SerializeField] public Button PurchaseDealButton;

    
    public void EnablePromotion(int ID, int CoinsOffer, int GemsOffer)
    {
        storeProduct.ForceProduct(ID);
        tittleLabel.text = storeProduct.GetCurrentProductName();
        // The purchase button is made usable again each time a promotion is shown.
        PurchaseDealButton.interactable = true;

        if (CoinsOffer > 0)
        {
            // Element 0 holds the coin amount and toggles its parent row. Element 1 is toggled
            // along with it.
            descriptionObjets[0].transform.parent.gameObject.SetActive(true);
            descriptionObjets[1].transform.gameObject.SetActive(true);
            descriptionObjets[0].text = CoinsOffer.ToString();
        }
        else
        {
            descriptionObjets[0].transform.parent.gameObject.SetActive(false);
            descriptionObjets[1].transform.gameObject.SetActive(false);
        }



        if (GemsOffer > 0)
        {
            descriptionObjets[2].transform.parent.gameObject.SetActive(true);
            descriptionObjets[2].text = GemsOffer.ToString();
        }
        else
        {
            descriptionObjets[2].transform.parent.gameObject.SetActive(false);
            // A zero gem offer hides element 1 as well, so with coins only, element 1 ends up
            // hidden.
            descriptionObjets[1].transform.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
    }
    

    
}
