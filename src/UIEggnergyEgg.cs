/*
 * Shows an egg button while eggnergy is at its limit. A press adds an egg in the current world and
 * hides the group.
 */
using UnityEngine;

public class UIEggnergyEgg : UIGroup
{
    public void EnableGroup(int value)
    {
        gameObject.SetActive(true);

    }

    public void CallButton()
    {
        EggsManager.instance.CallAddEgg(WorldManager.currentWorld);
        gameObject.SetActive(false);
    }

    private void FixedUpdate()
    {
        // Checked every physics step.
        if(UserStats.eggnergy != UserStats.GetLimitEggnergy())
        {
            gameObject.SetActive(false);
        }
    }
}
