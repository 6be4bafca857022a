/*
 * FadeOut and FadeIn set a direction, and each Update moves alpha by deltaTime / fadeTime (0.05
 * per 0.1 s frame), clamped to 0..1. OnGUI draws a black overlay while alpha exceeds 0.
 */
using UnityEngine;

[System.Serializable]
public class Fadein : MonoBehaviour
{
	public float fadeTime = 2;
	public float alpha;

	private float direction;

	public void FadeOut()
	{
		direction = 1;
	}

	public void FadeIn()
	{
		direction = -1;
	}

	public void Update()
	{
		alpha = Mathf.Clamp(alpha + direction * Time.deltaTime / fadeTime, 0, 1);
	}

	public void OnGUI()
	{
		if(alpha > 0)
		{
			GUI.color = new Color(0, 0, 0, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
			GUI.color = new Color(1, 1, 1, 1);
		}
	}
}
