/*
 * A weapon asset created from the editor menu. Sprites, name and ID are set on the asset, while
 * price, stamina and damage are read from the Weapons table row at ID.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(menuName = "New Weapon")]
public class WeaponScriptableData : ScriptableObject
{
    [SerializeField]
    public eWeaponRarity rarity;
    [SerializeField]
    public Sprite weaponSprite;
    [SerializeField]
    public Sprite CardSprite;
    [SerializeField]
    public int ID;
    [SerializeField]
    public string weaponName;

	[SerializeField]
	public bool isGem;   

    [SerializeField]
    public int Price { get { return Google2u.Weapons.Instance.Rows[ID]._Price; } }

    public int GetCountCardLimit()
    {
        // GetLevel returns 1, so the card limit is 10.
        return GetLevel() * 10;
    }

    public int GetLevel()
    {
        return 1;
    }

    public int GetStamina()
    {
        return Google2u.Weapons.Instance.Rows[ID]._Stamina;
    }

    public int GetDamage()
    {
        return Google2u.Weapons.Instance.Rows[ID]._Damage;
    }
}
