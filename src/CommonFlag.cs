/*
 * Holds a uint bit mask whose bits can be set, cleared and tested; AddFlag and RemoveFlag return
 * the updated mask.
 */
using UnityEngine;

public class CommonFlag
{
    private uint m_CommonFlag;

    public CommonFlag(uint _flag = 0)
    {
        this.flag = _flag;
    }

    public uint flag
    {
        set 
        {
            m_CommonFlag = value;
        }
        get
        {
            return m_CommonFlag;
        }
    }

    public uint AddFlag(uint _flagValue)
    {
        m_CommonFlag |= _flagValue;
        return m_CommonFlag;
    }

    public uint RemoveFlag(uint _flagValue)
    {
       m_CommonFlag &= (~_flagValue);
        return m_CommonFlag;
    }

    public bool hasFlag(uint _flagValue)
    {
        // True when any bit of the mask is set, not all of them: with flag 0b0101, hasFlag(0b0110)
        // is true.
        return ((m_CommonFlag & _flagValue) != 0);
    }
}
