/// <summary>
/// Why the hero loses HP; GameCtrl.GameDie and Hero.GameDie read it.
/// </summary>
public enum EReduceHPReason
{
    invalid = 0,
    crashBarrier,
    crashFences,
    dropHole,
    qteFail,
}

/// <summary>
/// Why the hero gains HP.
/// </summary>
public enum EIncreaseHPReason
{
    invalid = 0,
}

/// <summary>
/// A QTE's grade, worst first: QtePress keeps the lower of two grades.
/// </summary>
public enum EQTEResultType
{
    FAIL = 0,
    SAFE,
    FIRE,
    COOL,
}
