/*
 * Shop panel with no behaviour beyond the base UIGroup show, hide and ReDraw.
 */
using UnityEngine;

public class UIShopGroup : UIGroup
{

    
}
