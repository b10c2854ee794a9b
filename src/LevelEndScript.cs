using UnityEngine;

/// <summary>
/// Holds the stats panel that TrackResultAnimation shows at the end of a race.
/// </summary>
public class LevelEndScript : MonoBehaviour {

    public GameObject mStatsPanel;
}
