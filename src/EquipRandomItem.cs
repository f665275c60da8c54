/*
 * On click, picks a random item from the first database list and equips it with random quality and
 * level on the assigned equipment; nothing happens without equipment or when that list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Randomly equip an item on click.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
    public InvEquipment equipment;

    void OnClick()
    {
        if (equipment == null) return;

        List<InvBaseItem> list = InvDatabase.list[0].items;
        if (list.Count == 0) return;

        int max = 12;
        int rnd = Random.Range(0, list.Count);
        InvBaseItem item = list[rnd];
        InvGameItem ig = new InvGameItem(rnd, item);
        ig.quality = (InvGameItem.Quality)Random.Range(0, max);
        ig.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
        equipment.Equip(ig);
    }
}
