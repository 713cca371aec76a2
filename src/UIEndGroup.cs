/*
 * Declares a UIGroup subtype that adds no members of its own.
 */
using UnityEngine;
public class UIEndGroup : UIGroup
{
    
}
