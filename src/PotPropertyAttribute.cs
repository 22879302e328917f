using UnityEngine;

/// <summary>
/// Marks a property as a power-of-two value.
/// </summary>
public sealed class PotPropertyAttribute : PropertyAttribute
{
}
