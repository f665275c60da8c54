// Stand-in for the NGUI UI kit's UIWidget: the base of everything drawn on the UI; only its tint is kept.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}
