using System;
using UnityEngine;

/// <summary>
/// The name the inspector shows for a field (also called DortanorInspectorLabel).
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class HowinInspectorLabelAttribute : PropertyAttribute
{
    public string label;

    public HowinInspectorLabelAttribute(string label)
    {
        this.label = label;
    }
}
