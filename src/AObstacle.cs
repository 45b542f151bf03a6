using UnityEngine;

public abstract class AObstacle : JRActor
{
    public int m_hpReduceVal;                   // 健康值减少值
    private GameObject m_cachedAssetTemplate;               // 加载在此上的资源的模版

    public abstract EObstacleType GetObstacleType();

    protected AObstacle()
    {

    }

    /// <summary>
    /// The incubated children are built only once per actor; later calls return early until UnFill
    /// clears the template.
    /// </summary>
    public override void Fill(ActorConfig actorConfig)
    {
        if (m_cachedAssetTemplate != null)
        {
            return;
        }

        if (actorConfig != null && actorConfig.m_IncubatorConfigList.Count > 0)
        {
            GameObject goTemplate = new GameObject();
            goTemplate.transform.parent = this.CachedTransform;
            goTemplate.name = ActorUtil.GetActorConfigName();

            JRActor goIncubated = null;
            ActorConfig.IncubatorConfig cfgIncubator = null;
            for (int i = 0, imax = actorConfig.m_IncubatorConfigList.Count; i < imax; ++i)
            {
                cfgIncubator = actorConfig.m_IncubatorConfigList[i];
                // Entries with no actor types are skipped; only the first type of each entry is
                // spawned.
                if (cfgIncubator == null || cfgIncubator.m_ActorTypes == null || cfgIncubator.m_ActorTypes.Length <= 0)
                {
                    continue;
                }

                goIncubated = BlockCtrl.instance.GetJRActor(ActorUtil.GetPrefabName((EActorType)cfgIncubator.m_ActorTypes[0].value));
                goIncubated.CachedTransform.parent = goTemplate.transform;
                goIncubated.CachedTransform.localPosition = cfgIncubator.m_vPosition;
                goIncubated.CachedTransform.localRotation = cfgIncubator.m_qRotation;
                // Children are placed at their configured local pose under the template, then
                // reset.
                goIncubated.RestPosition();
            }

            m_cachedAssetTemplate = goTemplate;
        }
    }

    public override void UnFill()
    {
        if (m_cachedAssetTemplate != null)
        {
            Object.Destroy(m_cachedAssetTemplate.gameObject);
            m_cachedAssetTemplate = null;
        }
    }


    /// <summary>
    /// HP is reduced even when invincible; while invincible the obstacle also shows smoke on the
    /// hero and is returned to the pool.
    /// </summary>
    public void TakeDamage(EReduceHPReason reson)
    {

        GameInfoData.instance.ReduceHP((uint)m_hpReduceVal, reson);
        if (PlayerFlag.instance.isInvincible())
        {
            Debug.Log("effect");
            GameObject gsParticle = ComUtil.LoadInstance<GameObject>("Effects/smoke02");
            ComUtil.AddGameObjectTo(gsParticle.transform, GameCtrl.Instance.hero.transform);
            BlockCtrl.instance.PutJRActor(this);
        }
    }
}
