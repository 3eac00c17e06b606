using System;
using UnityEngine;

/// <summary>
/// Opens an inspector box around the fields that follow, up to HowinInspectorBoxEnd.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HowinInspectorBoxStartAttribute : PropertyAttribute
{
    public bool show;

    public HowinInspectorBoxStartAttribute(bool show)
    {
        this.show = show;
    }
}
