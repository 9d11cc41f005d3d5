/// <summary>
/// Declares a callback that takes one string, info, and returns nothing.
/// </summary>
public delegate void EvenResultDelegate(string info);
