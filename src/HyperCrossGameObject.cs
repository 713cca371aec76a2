/*
 * Passes one game to its icon, name and install-button parts, each of which redraws through its
 * own game setter; parts left unassigned are skipped.
 */
using UnityEngine;

public class HyperCrossGameObject : MonoBehaviour {

	public HyperCrossGameIcon storeIcon;

	public HyperCrossGameName gameName;

	public HyperCrossInstallButton installButton;
	
	private RensaVia.CrossPromotion.HyperGame _game;
	public RensaVia.CrossPromotion.HyperGame game {
		get{
			return _game;
		}
		set{
			_game = value;
			Refresh(); 
		}
	}
	
	public void Refresh(){
		if (storeIcon != null) {
			storeIcon.game = game;
		}
		if (gameName != null) {
			gameName.game = game;
		}
		if (installButton != null) {
			installButton.game = game;
		}
	}

}
