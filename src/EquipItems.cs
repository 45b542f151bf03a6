/*
 * On start, it looks up each configured item ID, creates a game item with random quality and
 * level, and equips it. If needed, it first adds an equipment component. It then removes itself,
 * so it runs only once per object.
 */
using UnityEngine;

[AddComponentMenu("Game/Inventory/Equip Items")]
public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;

    private void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment equipment = GetComponent<InvEquipment>();
            if (equipment == null)
            {
                equipment = gameObject.AddComponent<InvEquipment>();
            }
            // Random.Range with ints excludes the maximum, so quality is 0 to 11.
            int qualityRange = 12;

            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];
                InvBaseItem baseItem = InvDatabase.FindByID(id);

                if (baseItem != null)
                {
                    InvGameItem gi = new InvGameItem(id, baseItem);
                    gi.quality = (InvGameItem.Quality)Random.Range(0, qualityRange);
                    gi.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
                    equipment.Equip(gi);
                }
                else
                {
                    Debug.LogWarning("Can't resolve the item ID of " + id);
                }
            }
        }
        // Runs even when itemIDs is empty, so the component is always removed after Start.
        Destroy(this);
    }
}
