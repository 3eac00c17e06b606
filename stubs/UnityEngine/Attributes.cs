// Stands in for Unity's engine: the inspector and component attributes (markers only).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { public int order { get; set; } }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeFieldAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenuAttribute : Attribute
    {
        public readonly string menuItem;
        /// <summary>
        /// Unlike Unity's ContextMenu, this stub has only the item-name constructor; Unity's also
        /// takes a validate flag and a priority, and keeps them in fields.
        /// </summary>
        public ContextMenuAttribute(string itemName) { menuItem = itemName; }
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditModeAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenuAttribute : Attribute
    {
        public readonly string componentMenu;
        /// <summary>
        /// Unity's AddComponentMenu also has a constructor that takes a menu order; this stub keeps
        /// the menu path only.
        /// </summary>
        public AddComponentMenuAttribute(string menuName) { componentMenu = menuName; }
    }

    /// <summary>The types a component needs on its object; AddComponent may read them.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponentAttribute : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponentAttribute(Type t) { m_Type0 = t; }
        public RequireComponentAttribute(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
        public RequireComponentAttribute(Type t0, Type t1, Type t2) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }
}
