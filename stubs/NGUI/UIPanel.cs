// Stand-in for the NGUI UI kit's UIPanel: the component that groups widgets; a plain component here.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
