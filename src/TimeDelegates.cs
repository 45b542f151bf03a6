/// <summary>
/// TimeMgr callbacks: a timed one and a next-frame one.
/// </summary>
public delegate void OnInterval();
public delegate void OnNextUpdate();
