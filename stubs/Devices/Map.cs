// Stand-in for the slippy map component: a centre (lon, lat) and a zoom within its limits; nothing is drawn.
using UnityEngine;

public class Map : MonoBehaviour
{
	public double[] CenterWGS84 = new double[] { 0, 0 };
	public float MinZoom = 3f;
	public float MaxZoom = 19f;

	float mZoom = 15f;

	public float CurrentZoom { get { return mZoom; } }

	public void Zoom(float delta)
	{
		mZoom += delta;
		if (mZoom < MinZoom) mZoom = MinZoom;
		if (mZoom > MaxZoom) mZoom = MaxZoom;
	}
}
