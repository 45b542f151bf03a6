/*
 * Holds a boss's current HP, which starts at the table's dwBossHealth and is kept between 0 and
 * that value: with 100 HP, ReduceHP(150) returns 0, and AddHP(30) from 90 returns 100. Without a
 * boss record, HP stays 0 until added and is capped at 99999999, and attack and defense read 0.
 */
using UnityEngine;
using star_def;

public class BossData  {

    private ResGameBoss mBoss = null;

    private uint mCurHP = 0;

    public BossData(uint bossID)
    {
        Init(TableData.Single.GetGameBoss(bossID));
    }

    public BossData(ResGameBoss boss)
    {
        Init(boss);
    }

    private void Init(ResGameBoss boss)
    {
        if ( null == boss)
        {
            Log.LogError("BossData::Init->res boss is null");
            return;
        }

        mBoss = boss;

        mCurHP = boss.dwBossHealth;
    }

    public uint GetCurHP()
    {
        return mCurHP;
    }

    public uint ReduceHP(uint strength) {
        return mCurHP = mCurHP <= strength ? 0 : mCurHP - strength;
    }

    public uint AddHP(uint strength) {
        uint maxHp = null == mBoss ? 99999999 : mBoss.dwBossHealth;

        return mCurHP = mCurHP + strength >= maxHp ? maxHp : mCurHP + strength;
    }

    public uint GetAttack()
    {
       return null == mBoss ? 0 : mBoss.dwBossAttack;
    }

    public uint GetDefense()
    {
        return null == mBoss ? 0 : mBoss.dwBossDefense;
    }
}
