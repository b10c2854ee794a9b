// Stand-ins for the NGUI widgets that the scripts use: scripts with nothing of their own, and UILabel's text.
using UnityEngine;

public class UIPanel : MonoBehaviour { }

public class UISprite : MonoBehaviour { }

public class UILabel : MonoBehaviour {
    public string text;
}
