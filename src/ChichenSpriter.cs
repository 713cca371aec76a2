/*
 * Shows a chichen's sprite from injected raw data. InjectData sets the first Idle frame, and
 * UpdateData sets an action's indexed frame and passes its cloth data to spriteUpdated listeners.
 * InjectData must run before UpdateData.
 */
using System;
using UnityEngine;

public class ChichenSpriter : MonoBehaviour
{
	[SerializeField]
	SpriteRenderer mRenderer;
	public ChichenRawData data;

	public delegate void ClothSpriteEvent(ClothFrameData data);
	public event ClothSpriteEvent spriteUpdated;

	public void InjectData(ChichenRawData iData)
	{
		data = iData;
		mRenderer.sprite = data.GetSprite (eChichenAction.Idle, 0);
	}

	public void UpdateData(int Index, eChichenAction action)
	{
		mRenderer.sprite = data.GetSprite (action, Index);
		if (spriteUpdated != null) {
			spriteUpdated (data.GetClothData(action, Index));
		}
	}

	public ChichenRawData GetRawData()
	{
		return data;
	}
}
