// Stand-in for the NGUI UI kit's inventory example: what a character has put on.
using UnityEngine;
using System.Collections.Generic;

public class InvEquipment : MonoBehaviour
{
	public List<InvGameItem> equippedItems = new List<InvGameItem>();

	public void Equip(InvGameItem item)
	{
		if (item == null) return;
		equippedItems.Add(item);
		Debug.Log("Equipped " + (item.baseItem != null ? item.baseItem.name : "an item") + " on " + name);
	}
}
