/*
 * Makes the attached Button open the store page of the assigned game for the current platform.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class HyperCrossInstallButton : MonoBehaviour {

    private Button _button;
    public Button button
    {
        get
        {
            if (_button == null)
            {
                _button = GetComponent<Button>();
            }
            return _button;
        }
        set
        {
            _button = value;
            Refresh();
        }
    }
	
    private RensaVia.CrossPromotion.HyperGame _game;
    public RensaVia.CrossPromotion.HyperGame game
    {
        get
        {
            return _game;
        }
        set
        {
            _game = value;
            Refresh();
        }
    }

    void Awake()
    {
        Refresh();
    }
    
    public void Refresh()
    {
        if (game == null)
        {
            return;
        }
	
        // Clearing first keeps repeated Refresh calls from stacking click handlers;
        // RemoveAllListeners leaves handlers set up in the Inspector in place.
        button.onClick.RemoveAllListeners();
		button.onClick.AddListener(
			()=>{
				InstallGame();
				return;
			}
		);
    }

    public void InstallGame()
	{
		// Android players get androidLink, and every other platform, the editor included, gets
		// iOSLink. The game is read at click time, so it follows the latest assignment.
		Application.OpenURL(Application.platform == RuntimePlatform.Android ? game.androidLink : game.iOSLink);
	}
}
