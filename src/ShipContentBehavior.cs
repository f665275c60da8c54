/*
 * At Start, if a GameObject named ImageTarget exists, hides all renderers under this object and
 * reparents it under that target; otherwise nothing changes.
 */
using UnityEngine;

public class ShipContentBehavior : MonoBehaviour {

	GameObject _gameObject;
	// Use this for initialization
	void Start () {
		_gameObject = gameObject;
		
		GameObject _root = GameObject.Find("ImageTarget");
		
		if (_root){
			Renderer[] _rendererForControl = _gameObject.GetComponentsInChildren<Renderer>();
			
			foreach(Renderer r in _rendererForControl){
				r.enabled = false;
			}

			_gameObject.transform.parent = _root.transform;
			
			Debug.Log("Ship now parented by the ImageTarget");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
