namespace star_def
{
    /// <summary>
    /// Kind of one QTE function (its panel). 0 means none, so the kinds start at 1.
    /// </summary>
    public enum QTE_TYPE
    {
        QTE_SLIDE = 1,
        QTE_CLICK = 2,
        QTE_PRESS = 3,
        QTE_MULTI_CLICK = 4,
        QTE_MULTI_SLIDE = 5,
        QTE_TRACE = 6,
    }

    /// <summary>
    /// Place of a boss QTE team in its chain: QTESECTION_END is the last team; any other value
    /// (0) is a team the chain goes on from.
    /// </summary>
    public enum QTESECTION_TYPE
    {
        QTESECTION_END = 1,
    }
}
