using UnityEngine;

/// <summary>
/// The level selection screen's script. Its screen is not part of this code; LevelNo holds the
/// level the player chose, which uiButtons sets up when the gameplay scene wakes.
/// </summary>
public class LevelSelectionRikshaw : MonoBehaviour {
    public static int LevelNo;
}
