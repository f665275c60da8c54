/*
 * Lays out the toolbar items side by side at a shared height, each taking a fraction of the screen
 * width, and gives each item's parent a box collider that matches its slot. itemSizes needs an
 * entry for every item.
 */
using UnityEngine;
using System.Collections;

public class UI_FitToolbar : MonoBehaviour {
	public float commonHeight;
	public UISprite toolbarBG;
	public UIWidget[] toolbarItems;
	public float[] itemSizes;
	public float toolBarWidthScale = 1;
	
	// Use this for initialization
	IEnumerator Start () {
		if(Screen.height>1500) {
			commonHeight *= 2;
			Debug.Log ("toolBarWidthScale = " + toolBarWidthScale);
			if(toolBarWidthScale >= 2) toolBarWidthScale = 1.5f;
		}
		toolbarBG.transform.localScale = new Vector3(toolbarBG.transform.localScale.x,commonHeight,1);
		float pivot = 0;
		for(int i=0;i<toolbarItems.Length;i++) {
			float itemWidth = itemSizes[i]*Screen.width*toolBarWidthScale;
			toolbarItems[i].transform.localScale = new Vector3(itemWidth-1,commonHeight,1);
			toolbarItems[i].transform.localPosition = new Vector3(pivot,0,0.05f);
			pivot += itemWidth+1;
			GameObject btnParent = toolbarItems[i].transform.parent.gameObject;
			btnParent.AddComponent<BoxCollider>();
			BoxCollider bc = btnParent.GetComponent<BoxCollider>();
			// pivot has already advanced here, so the center is the slot start plus half the width
			// plus 1. Example: a width of 1000 and sizes 0.25 and 0.75 give widths 250 and 750,
			// positions 0 and 251, and centers 126 and 627.
			bc.center = new Vector3(pivot-itemWidth*0.5f,commonHeight*0.5f,0);
			bc.extents = new Vector3(itemWidth*0.5f,commonHeight*0.5f,1f);
		}
		yield return null;
	}
}
