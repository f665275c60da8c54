// Stand-in for the NGUI UI kit's UIStretch: sizes a widget to the screen; a plain component here.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
}
