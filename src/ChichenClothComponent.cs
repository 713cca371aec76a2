/*
 * Draws a hat sprite on a chicken and keeps it placed for each animation frame. The sprite comes
 * from ClothingManager for this chicken's SpawnID, world and side, and is reloaded whenever
 * HatsChanged fires. For each frame the spriter supplies a ClothFrameData holding the hat's local
 * transform, which is cached and applied. The agent's facing events flip the renderer and mirror
 * that cached transform. Subscriptions are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class ChichenClothComponent : MonoBehaviour
{

    [SerializeField]
    private SpriteRenderer mRenderer;

    [SerializeField]
    private ChichenAgent agent;
    [SerializeField]
    private ChichenSpriter spriter;
    [SerializeField]
    private ChichenController controller;
    /// <summary>
    /// Latest frame data; null until the spriter reports a frame, and reapplied whenever facing
    /// changes.
    /// </summary>
    private ClothFrameData lastData;
    private int hatID = -1;

    private void OnEnable()
    {
        agent.AgentSwapFacing += UpdateFacing;
        spriter.spriteUpdated += UpdateHatData;
        ClothingManager.HatsChanged += UpdateHat;
        UpdateHat();
    }

    void UpdateFacing(bool fliped)
    {
        mRenderer.flipX = fliped;

        if(lastData != null)
        {

            if (!mRenderer.flipX)
            {

                transform.localPosition = lastData.localPosition;
                transform.localEulerAngles = lastData.localRotation;
                transform.localScale = lastData.localScale;
            }
            else
            {

                // Mirroring negates the X offset and the Z rotation and keeps scale unchanged,
                // e.g. an offset of (0.2, 0.5, 0) becomes (-0.2, 0.5, 0).
                transform.localPosition = new Vector3(-lastData.localPosition.x, lastData.localPosition.y, lastData.localPosition.z);
                transform.localEulerAngles = new Vector3(lastData.localRotation.x, lastData.localRotation.y, -lastData.localRotation.z);
                transform.localScale = new Vector3(lastData.localScale.x, lastData.localScale.y, lastData.localScale.z);

            }


        }
    }

    public void UpdateHat()
    {
        if (ClothingManager.instance.HasHat(controller.SpawnID, WorldManager.currentWorld, WorldSelector.currentSide))
        {
            mRenderer.enabled = true;
            mRenderer.sprite = ClothingManager.instance.GetChichenHat(controller.SpawnID, WorldManager.currentWorld, WorldSelector.currentSide);
            // Reapplies placement so a newly assigned hat matches the chicken's current flip
            // state.
            UpdateFacing(agent.chichenRenderer.flipX);
        }
        else
        {
            mRenderer.enabled = false;
        }
    }

    void UpdateHatData(ClothFrameData data)
    {
        // Null frames are ignored, leaving the hat at its last placement.
        if (data != null)
        {
            lastData = data;
            if (!mRenderer.flipX)
            {

                transform.localPosition = lastData.localPosition;
                transform.localEulerAngles = lastData.localRotation;
                transform.localScale = lastData.localScale;
            }
            else
            {

                transform.localPosition = new Vector3(-lastData.localPosition.x, lastData.localPosition.y, lastData.localPosition.z);
                transform.localEulerAngles = new Vector3(lastData.localRotation.x, lastData.localRotation.y, -lastData.localRotation.z);
                transform.localScale = new Vector3(lastData.localScale.x, lastData.localScale.y, lastData.localScale.z);

            }

        }
    }

    private void OnDisable()
    {
        agent.AgentSwapFacing -= UpdateFacing;
        spriter.spriteUpdated -= UpdateHatData;
        ClothingManager.HatsChanged -= UpdateHat;
    }
}
