/*
 * Serializable stat bundle for one weapon, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Weapon
{
    public string name;
    public Sprite WeaponImage;
    public int strenght;
    public int range;
    public int durability;
    public int hp;
}
