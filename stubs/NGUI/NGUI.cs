// Stand-in for the NGUI kit (not the kit): the widgets, helpers and localization setting that the scripts use;
// nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
	public float value;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) {
			go.SetActive(state);
		}
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}
}

public static class Localization
{
	public static string language;
}
