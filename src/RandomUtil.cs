/*
 * Provides a lazily created shared instance that holds one lazily created System.Random. That
 * Random backs uniform list picks, integer ranges and a weighted index pick.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Random util.
/// </summary>
public class RandomUtil
{
    private static RandomUtil instance = null;
    public static RandomUtil Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new RandomUtil();
            }

            return instance;
        }
    }
    public RandomUtil()
    {

    }

    System.Random m_Ranclass; 
    public System.Random _Ran //单独的Random实例
    {
       get{
            if (m_Ranclass == null)
            {
                m_Ranclass = new System.Random();
            }
            return m_Ranclass;
        }
    }

	public T GetListItemRandom<T>(List<T> list)
    {
        if (list == null)
        {
            throw new System.ArgumentNullException();
        }
        if (list.Count == 1)
        {
            return list[0];
        }
        // Next excludes the upper bound, so the index is 0 to Count - 1.
        int ranIndex = _Ran.Next(0,list.Count);
        Log.Assert(ranIndex >=0 && ranIndex <list.Count, "RandomUtil::GetListItemRandom->ranIndex over flow.");
        return list[ranIndex];
    }

    public int GetRandomInt(int min, int max)
    {
       // min is inclusive and max is exclusive, as in System.Random.Next.
       return _Ran.Next(min,max);
    }
    /// <summary>
    /// 概率问题 采用微投划分法
    /// </summary>
    public int GetRightsRandom(List<short> rights_dic, uint len)
    {
        if (len > rights_dic.Count)
        {
            len = (uint)rights_dic.Count;
        }
        uint[] rights_group = new uint[len];
        uint rights_max = 0;
        for (int i = 0; i < len; i++)
        {
            rights_max += (uint)rights_dic[i];//计算最大长度
            rights_group[i] = rights_max;
        }
        try
        {
            // A total above int.MaxValue turns negative in the cast, which makes Next throw; that
            // is caught and 0 is returned. A total of 0 also ends with 0.
            int ran_num= _Ran.Next((int)rights_max);
            for (int i = 0; i < len; i++)
            {
                if (rights_group[i] > ran_num)
                {
                    return i;
                }
            }
        }
        catch(System.Exception)
        {
            Log.LogWarning("RandomUtil::GetRightsRandom->random next out of range!");
            return 0;
        }
        return 0;
    }
}
