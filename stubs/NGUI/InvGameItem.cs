// Stand-in for NGUI's inventory example item instance: a base item with a quality and a level.
[System.Serializable]
public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;
    public int baseItemID;
    public InvBaseItem baseItem;

    public InvGameItem(int id, InvBaseItem bi)
    {
        baseItemID = id;
        baseItem = bi;
    }
}
