/*
 * When reset, hides its own mesh and fills its spot with a pickup taken from BlockCtrl's "Goods/"
 * set, chosen by RandomUtil.GetRightsRandom. The names and weights line up by index and the
 * weights add up to 100, with nullPos weighted 40.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemRandom : JRActor
{

    string itemName;

    // override JRActor
    public override EActorType GetActorType()
    {
        return EActorType.ItemRandom;
    }

    public override void RestPosition()
    {
        // The random pickup is placed under this actor's transform, so the placeholder mesh is
        // hidden.
        GetComponent<MeshRenderer>().enabled = false;
        List<string> itemNames = new List<string>
        {
            "bigJump",
            "goodsFly",
            "huDun",
            "magnet",
            "doubleScore",
            "nullPos"
        };

        List<short> weights = new List<short>
        {
            12,
            10,
            12,
            12,
            14,
            40
        };

        // The count 6 matches the length of both lists; a new entry needs a matching weight and
        // count.
        int index = RandomUtil.Instance.GetRightsRandom(weights, 6);

        JRActor actor = BlockCtrl.instance.GetJRActor("Goods/" + itemNames[index]);

        ComUtil.AddGameObjectTo(actor.transform, CachedTransform);
    }
}
