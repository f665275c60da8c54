// Stand-in for the NGUI UI kit's inventory example: one rolled item of a kind, with quality and level.
using UnityEngine;

[System.Serializable]
public class InvGameItem
{
	public enum Quality
	{
		Junk, Cracked, Dull, Plain, Solid, Fine,
		Keen, Choice, Rare, Heroic, Epic, Mythic,
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}
