/*
 * A tap asks the store for a promotion and hides the alert icon.
 */
using UnityEngine;

public class InGamePromotionNotif : InGameNotification {

    public void Tap()
    {
        StoreActions.instance.TrySpawnPromotion();
        alertIcon.SetActive(false);
    }

}
