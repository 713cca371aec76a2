/*
 * Writes the assigned game's name into the Text on the same object each time game or text is set;
 * with no game the text is left as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class HyperCrossGameName : MonoBehaviour {
	private Text _text;
	public Text text{
		get{
			if( _text == null ){
				_text = GetComponent<Text>();
			}
			return _text;
		}
		set{ 
			_text = value; 
			Refresh ();
		}
	}

	private RensaVia.CrossPromotion.HyperGame _game;
	public RensaVia.CrossPromotion.HyperGame game{
		get{
			return _game;
		}
		set{ 
			_game = value;
			Refresh();
		}
	}

	void Awake() {
		Refresh();
	}
	
	public void Refresh() {
		if (game == null) {
			return;
		}
		
		text.text = game.name;
	}
}
