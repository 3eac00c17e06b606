/*
 * A marker attribute for fields that carries no data; it only tags the field it is placed on.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class HowinInspectorBoxEndAttribute : PropertyAttribute
{
}
