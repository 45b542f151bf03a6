/// <summary>
/// Callbacks with no result, taking none, one or two arguments.
/// </summary>
public delegate void DAction();
public delegate void DAction<T>(T arg);
public delegate void DAction<T1, T2>(T1 arg1, T2 arg2);
