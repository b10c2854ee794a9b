using UnityEngine;

/// <summary>
/// Loads the races and the track selection scene; a race is the scene "Track" + the number stored
/// under "selectedtrack", the form that TouchStateHandler parses.
/// </summary>
public class TrackManager {

    public static void loadTrack() {
        Application.LoadLevelAsync("Track" + PlayerPrefs.GetInt("selectedtrack"));
    }

    public static void restartTrack() {
        loadTrack();
    }

    public static void loadTrackSelectionScene() {
        Application.LoadLevelAsync("Track_Selection");
    }
}
