/*
 * Shows the current world's population over the population limit on a label. It redraws on level
 * changes and on chichen-added and garden-changed events. The subscriptions are made in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using TMPro;
 
public class DrawPopulation : MonoBehaviour {
    public TextMeshProUGUI label;

    void Awake() {
        WorldManager.levelChanged += DrawPopulationOnLabel;
        Garden.ChichenAdded += DrawPopulationOnLabelGarden;
        Garden.GardenChanged += DrawPopulationOnLabelGarden;
        // Draws once at start, for the current world.
        DrawPopulationOnLabelGarden();
    }

    void OnDestroy() {
        WorldManager.levelChanged -= DrawPopulationOnLabel;
        Garden.ChichenAdded -= DrawPopulationOnLabelGarden;
        Garden.GardenChanged -= DrawPopulationOnLabelGarden;
    }

    public void DrawPopulationOnLabel(int value) {
        // The event's int is cast to eWorlds, so it is read as a world index. The side still comes
        // from WorldSelector.currentSide.
        label.text = WorldManager.GetWorldPopulation((eWorlds)value, WorldSelector.currentSide) + "/" + WorldManager.WorldsPopulationLimit;
    }

    public void DrawPopulationOnLabelGarden() {
        label.text = WorldManager.GetWorldPopulation(WorldManager.currentWorld, WorldSelector.currentSide) + "/" + WorldManager.WorldsPopulationLimit;
    }
}
