/*
 * Two RecBase record types, carrying a float value and an input direction.
 */
using UnityEngine;


public class RecFly : RecBase
{
    public float Power;    //急速时间
};

public class RecCoin : RecBase
{
    public InputCtrl.InputType	inputType;  //当前输入
};
