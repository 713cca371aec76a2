/*
 * Each frame writes one eggnergy figure to the label: type 0 the limit, 1 the current value,
 * anything else the count.
 */
using UnityEngine;
using TMPro;

public class Debug_EggnergyTarget : MonoBehaviour {
    public TextMeshProUGUI label;
    public int type;

    void Update() {
        if (type == 0) {
            label.text = "Target : " + UserStats.GetLimitEggnergy();
        } else if (type == 1) {
            label.text = "Current : " + UserStats.eggnergy;
        } else {
            label.text = "Level : " + UserStats.EggnergyCount;
        }
    }
}
