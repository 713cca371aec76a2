/*
 * Shows a game's store icon on the attached Image, loading it from the game's storeIcon URL each
 * time game or image is assigned; with no game nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Image))]
public class HyperCrossGameIcon : MonoBehaviour {
	private Image _image;
	public Image image{
		get{
			if( _image == null ){
				_image = GetComponent<Image> ();
			}
			return _image;
		}
		set{ 
			_image = value; 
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
		
		SetPicture(game.storeIcon,true);
		
	}

	/// <summary>
	/// With isExternal false, the path names an asset in a Resources folder and the sprite changes
	/// at once. Otherwise the path is a URL, and the sprite changes only when the download
	/// finishes.
	/// </summary>
	public void SetPicture( string path, bool isExternal ) {

		if(isExternal == false) {
			image.sprite = Resources.Load( path, typeof(Sprite) ) as Sprite;
		} else {
			StartCoroutine( DownloadImg( path ) );
		}
	}
	
	IEnumerator DownloadImg(string url) {
		Texture2D texture = new Texture2D(1,1);
		WWW www = new WWW(url);
		yield return www;
		// A failed download keeps the icon shown before.
		if (www.error != null) {
			yield break;
		}
		www.LoadImageIntoTexture(texture);
		
		Sprite sprite = Sprite.Create(texture,new Rect(0f,0f,texture.width,texture.height),new Vector2(0.5f,0.5f));
		image.sprite = sprite;
	}
}
