/// <summary>
/// State ids share one int space with the camera states (100+) and boss QTE states (200+), so the
/// ranges must not overlap.
/// </summary>
public class HeroStateDefs
{
    #region 角色状态
    public const int STATE_NORMAL = 0;     //正常
    public const int STATE_NULL = 1;       //空
    public const int STATE_CRAFT = 2;      //撞击
    public const int STATE_FRONT = 3;      //前移
    public const int STATE_ROLL = 4;       //滚动
    public const int STATE_JUMP = 5;       //跳跃
    public const int STATE_OUT = 6;        //出区块
    public const int STATE_INBLOCK = 7;    //进区块
    public const int STATE_DEAD = 8;       //死亡
    public const int STATE_FLY = 9;       //飞翔
    public const int STATE_QTE = 10;       //QTE
    public const int STATE_BOSS = 11;       //进boss触发
    #endregion
}

public class CameraStateDefs
{
    #region 相机状态

    public const int STATE_FOLLOW = 100;     //跟随游戏主角的状态
    public const int STATE_QTE = 101;     //处于QTE时的状态
    public const int STATE_BOSS = 102;     //进Boss的状态
    #endregion
}

public class BossQTEStateDefs
{
    #region Boss QTE

    public const int STATE_READY = 200;     //准备动画状态
    public const int STATE_QTE = 201;     //QTE动画状态
    public const int STATE_ACTION = 202;     //武器攻击状态
    #endregion
}
