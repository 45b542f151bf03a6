// Stand-in for NGUI's inventory example equipment: the items a character wears, one a slot.
using System.Collections.Generic;
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
    public List<InvGameItem> equippedItems = new List<InvGameItem>();

    // Puts the item in its base item's slot; returns the item it replaces, or null.
    public InvGameItem Equip(InvGameItem item)
    {
        int i = equippedItems.FindIndex(e => e.baseItem.slot == item.baseItem.slot);
        if (i < 0) { equippedItems.Add(item); return null; }
        InvGameItem prev = equippedItems[i];
        equippedItems[i] = item;
        return prev;
    }
}
