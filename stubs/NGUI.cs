// Stand-ins for the NGUI widgets the game calls, not NGUI itself: a label's text, a sprite's name, the clicked button.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
}
