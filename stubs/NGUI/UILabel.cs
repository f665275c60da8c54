// Stand-in for the NGUI UI kit's UILabel: a widget that shows a line of text.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
}
