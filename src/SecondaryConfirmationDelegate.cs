/// <summary>
/// Callback that takes a single bool, IsTrue, and returns nothing.
/// </summary>
public delegate void SecondaryConfirmationDelegate(bool IsTrue);
