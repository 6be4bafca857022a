/*
 * DrawTextCenterScreen stores the text and a deadline of Time.time plus the given seconds, and
 * OnGUI draws the text centred across the screen until then.
 */
using UnityEngine;

[System.Serializable]
public class LabelText : MonoBehaviour
{
	public string text;
	public float hideTime;

	public void DrawTextCenterScreen(string text, float time)
	{
		this.text = text;
		hideTime = Time.time + time;
	}

	public void OnGUI()
	{
		if(Time.time < hideTime)
		{
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), text);
		}
	}
}
