/*
 * Shows a game's social image on the attached Image, downloading it from the game's URL. Setting
 * game or image calls Refresh, which does nothing until a game is present. When the component is
 * enabled with no game yet, it calls HyperCrossActions.instance.Refresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class HyperCrossGameBanner : MonoBehaviour 
{
	Image _image;
	/// <summary>
	/// Fetched from the same object on first read and cached; assigning a different Image also
	/// redraws.
	/// </summary>
	public Image image
	{
		get
		{
			if (_image == null)
			{
				_image = GetComponent<Image>();
			}
			return _image;
		}
		set
		{
			_image = value;
			Refresh();
		}
	}
	
	RensaVia.CrossPromotion.HyperGame _game;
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
	
	void OnEnable ()
	{
		if(game == null)
		{
			HyperCrossActions.instance.Refresh();
		}
	}
	
	public void Refresh()
	{
		if (game == null)
		{
			return;
		}
		
		SetPicture(game.socialImage, true);
		
		Debug.Log("Refresh");
		Debug.Log(game.socialImage);
	}
	
	public void SetPicture(string path, bool isExternal)
	{
		if(isExternal == false) {
			image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
		} else {
			StartCoroutine(DownloadImg(path));
		}
	}
	
	IEnumerator DownloadImg(string url)
	{
		// The 1x1 texture is only a starting point; LoadImageIntoTexture resizes it to the
		// downloaded image.
		Texture2D texture = new Texture2D(1,1);
		WWW www = new WWW(url);
		yield return www;
		// A failed download keeps the picture shown before.
		if (www.error != null)
		{
			yield break;
		}
		www.LoadImageIntoTexture(texture);
		
		// The sprite covers the whole texture with its pivot at the centre.
		Sprite sprite = Sprite.Create(texture,new Rect(0f,0f,texture.width,texture.height),new Vector2(0.5f,0.5f));
		image.sprite = sprite;
	}
	
}
