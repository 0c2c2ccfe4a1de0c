using System;

/// <summary>
/// Marks a feature manager's method as one that FD.Execute may run by name.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class FeatureActionAttribute : Attribute
{
}
