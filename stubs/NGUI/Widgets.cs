// Stand-in for NGUI's widgets: UIWidget (alpha), UILabel (text, width from the text), UISprite (spriteName,
// MakePixelPerfect) and UIProgressBar (value). Nothing is drawn; the state is kept for the player to show.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}

public class UILabel : UIWidget
{
	const int pixelsPerChar = 12;
	public string text = "";

	public int width { get { return text == null ? 0 : text.Length * pixelsPerChar; } }
}

public class UISprite : UIWidget
{
	public string spriteName = "";

	// Snaps the sprite to whole pixels.
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), p.z);
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
