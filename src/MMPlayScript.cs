using UnityEngine;

public class MMPlayScript : MonoBehaviour {

    private UIPanel mMainMenu;
    private UISprite mBlurBackground;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// A StartGame message sent to this object does nothing.
    /// </summary>
    void StartGame()
    {
        
    }
}
