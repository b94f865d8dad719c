/// <summary>
/// Callback delegate reporting a status message together with a float progress value.
/// </summary>
public delegate void ProgressUpdateDelegate(string msg, float progress);
