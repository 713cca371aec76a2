/*
 * A button handler that adds the serialized quantity to Inventory as coins or gems; any other
 * currency type adds nothing.
 */
using UnityEngine;

public class AddCurrency : MonoBehaviour
{

    [SerializeField] private eCurrencyType type;
    [SerializeField] private int quanitity = 1;

	public void OnTap()
    {
        if (type == eCurrencyType.coin)
        {
            Inventory.AddCoins(quanitity);
        }else if(type == eCurrencyType.gem)
        {
            Inventory.AddGem(quanitity);
        }
    }

}
