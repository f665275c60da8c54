// Stand-in for the NGUI UI kit's UIButton: the tap target's colour feedback; a plain component here.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
