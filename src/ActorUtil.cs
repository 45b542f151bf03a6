/*
 * Static helpers that turn actor types, hero IDs and fixed resource paths into loaded instances,
 * and build the actor config resource names. Prefab lookup for actor types goes through TableData,
 * effects go through ComUtil loaders, and heroes are loaded and checked directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorUtil
{

	private const string ACTOR_CONFIG_NAME = "ActorConfig";
	private const string ACTOR_CONFIG_NAME_PREFIX = "ActorConfig_";

	private const string PARTICLE_EAT_COIN = "Effects/effectEatGold";
	private const string PREFAB_CAR = "Hero/jiuwei";
	private const string EFFECT_BLOOD = "Effects/effectBlood";
	private const string PREFAB_HUDUN_EFFECT = "Effects/effectHuDun";

    public static string GetPrefabName(EActorType actorType)
    {
        // The enum is narrowed to a byte before lookup, so values are looked up by their low byte.
        return TableData.Single.GetActorPrefabByType((byte)actorType);
    }

    public static JRActor CreateItem(EActorType itemType)
    {
		return ComUtil.LoadInstanceComponent<JRActor>(GetPrefabName(itemType), true);
    }

    public static Hero CreateHero(int ID)
    {
        // For example, ID 3 loads "Hero/hero3".
        string strHeroPath = "Hero/hero" + ID;
		Object prefab = Resources.Load(strHeroPath);
		if(prefab == null)
		{
            Log.LogWarning("ActorUtil.CreateHero: path: " + strHeroPath + ", finds no hero");
			return null;
		}
        GameObject heroObject = Object.Instantiate(prefab) as GameObject;
        Hero rv = heroObject.GetComponent<Hero>();
		// An instance without a Hero component is destroyed so no stray object stays in the scene,
		// and null is returned.
		if(rv == null) 
		{
            Log.LogWarning("ActorUtil.CreateHero: path: " + strHeroPath + ", prefab is no hero");
            Object.Destroy(heroObject);
		}
        return rv;
    }

    public static ParticleSystemCtrl CreateEatCoinEffect()
    {
		return ComUtil.LoadInstanceComponent<ParticleSystemCtrl>(PARTICLE_EAT_COIN, true);
    }

    public static GameObject CreateCarEffect()
    {
        return ComUtil.LoadInstance<GameObject>(PREFAB_CAR);
    }

    public static ParticleSystemCtrl CreateBloodEffect()
    {
        return ComUtil.LoadInstanceComponent<ParticleSystemCtrl>(EFFECT_BLOOD, true);
    }

    public static GameObject CreateHuDunEffect()
    {
        return ComUtil.LoadInstance<GameObject>(PREFAB_HUDUN_EFFECT);
    }
	public static string GetActorConfigPrefabName(short level) 
	{
		// For example, level 5 gives "ActorConfig_5".
		return ACTOR_CONFIG_NAME_PREFIX + level.ToString ();
	}

	public static string GetActorConfigPrefabNamePrefix()
	{
		return  ACTOR_CONFIG_NAME_PREFIX;
	}

	public static string GetActorConfigName()
	{
		return ACTOR_CONFIG_NAME;
	}
    

    /// <summary>
    /// Get All obstacle actor type
    /// </summary>
    /// <returns>The all obstacle type.</returns>
    public static List<EActorType> GetAllObstacleType()
    {
        List<EActorType> rv = new List<EActorType>();
        System.Type enumType = typeof(EActorType);
        System.Array enumArr = System.Enum.GetValues(enumType);
        for (int i = 0; i < enumArr.Length; i++)
        {
            EActorType actorType = (EActorType)((int)enumArr.GetValue(i));
            if (actorType == EActorType.obsHorseCar || actorType == EActorType.obsHorseCarWithLadder
                || actorType == EActorType.obsFencesA || actorType == EActorType.obsFencesB)
            {
                rv.Add(actorType);
            }
        }
        return rv;
    }
}
