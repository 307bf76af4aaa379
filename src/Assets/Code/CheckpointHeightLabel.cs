/*
 * Each frame shows the marker's world y times 10, rounded, e.g. y 3.27 gives "Checkpoint: 33";
 * checkpointMarker must be assigned.
 */
using UnityEngine;

public class CheckpointHeightLabel : MonoBehaviour {
    private const float _DISPLAY_HEIGHT_MULTIPLIER = 10f;

    public GameObject checkpointMarker;
    private UILabel _uiLabel;

    void Start() {
        _uiLabel = gameObject.GetComponent<UILabel>();
    }

    void Update() {
        _uiLabel.text = "Checkpoint: " + (Mathf.Round(checkpointMarker.transform.position.y * _DISPLAY_HEIGHT_MULTIPLIER));
    }
}
