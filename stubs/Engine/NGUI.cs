// Stand-in for NGUI (Tasharen Entertainment): the widgets the scripts use, keeping their text, sprite name and value.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public string value;

	public void RemoveFocus() { }
}
