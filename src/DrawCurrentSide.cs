/*
 * Shows WorldSelector's current side in a text label, redrawing it whenever SideChanged fires.
 */
using UnityEngine;
using TMPro;
public class DrawCurrentSide : MonoBehaviour
{
  public TextMeshProUGUI label;
  void Start()
	{
		WorldSelector.SideChanged += DrawSide;
		DrawSide();
	}

  void OnDestroy()
	{
		// Unsubscribes so the static event keeps no reference to this destroyed component.
		WorldSelector.SideChanged -= DrawSide;
	}

    private void DrawSide()
  {
				if(label != null){
		label.text = WorldSelector.currentSide.ToString();
	}
  }
}
