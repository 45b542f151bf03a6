// Stand-in for NGUI's inventory example database: a component holding a list of items. An item's
// 32-bit id is the database id in the high 16 bits and the item's id16 in the low 16 bits.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
    static List<InvDatabase> mList = new List<InvDatabase>();

    public int databaseID = 0;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable() { mList.Add(this); }
    void OnDisable() { mList.Remove(this); }

    static public InvBaseItem FindByID(int id32)
    {
        foreach (InvDatabase db in mList)
        {
            if (db.databaseID != (id32 >> 16)) continue;
            foreach (InvBaseItem item in db.items)
                if (item.id16 == (id32 & 0xFFFF)) return item;
        }
        return null;
    }
}
