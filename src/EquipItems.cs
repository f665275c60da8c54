/*
 * On Start, builds a game item for each configured ID, rolls a random quality and a level within
 * the item's range, equips it on this object's InvEquipment (added if missing), then destroys this
 * component so it runs once.
 */
using UnityEngine;

/// <summary>
/// Equip a list of items with random quality on Start.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    /// <summary>
    /// Equip a list of items.
    /// </summary>

    void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment e = GetComponent<InvEquipment>();

            if (e == null)
            {
                e = gameObject.AddComponent<InvEquipment>();
            }

            // Random.Range on ints excludes the upper bound, so quality indexes 0 through 11 are
            // cast to the Quality enum.
            int max = 12;

            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];
                InvBaseItem item = InvDatabase.FindByID(id);

                if (item != null)
                {
                    InvGameItem ig = new InvGameItem(id, item);
                    ig.quality = (InvGameItem.Quality)Random.Range(0, max);
                    ig.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
                    e.Equip(ig);
                }
                else
                {
                    Debug.LogWarning("Can't resolve the item ID of " + id);
                }
            }
        }
        Destroy(this);
    }

    public int[] itemIDs;
}
