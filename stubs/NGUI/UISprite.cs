// Stand-in for the NGUI UI kit's UISprite: a widget that shows an atlas image (nothing is drawn here).
using UnityEngine;

public class UISprite : UIWidget
{
}
