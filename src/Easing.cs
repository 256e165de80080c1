/// <summary>
/// Delegate type for easing functions that map four double arguments to a double.
/// </summary>
public delegate double EaseDelegate(double t, double b, double c, double d);
