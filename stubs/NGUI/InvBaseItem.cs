// Stand-in for the NGUI UI kit's inventory example: an item kind as listed in a database.
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public int id;
	public string name;
	public int minItemLevel = 1;
	public int maxItemLevel = 10;
}
