using UnityEngine;


/// <summary>
/// Common fields of a recorded play event: when it happened and its record kind.
/// </summary>
public class RecBase
{
    public float	time;       //记录时间
    public RecordType	type;
};

//输入
public class RecInput :RecBase
{
    public InputCtrl.InputType	inputType;  //当前输入
};


public class RecFly : RecBase
{
    public float Power;    //急速时间
};

public class RecCoin : RecBase
{
    public InputCtrl.InputType	inputType;  //当前输入
};

public class RecQte : RecBase
{
    public SuitGameQteFunction qteCfg;
};

public class RecQteResult : RecBase
{
    public EQTEResultType result;
};
