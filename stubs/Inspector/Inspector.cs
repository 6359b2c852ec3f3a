// Stand-in for the Advanced Inspector package: its attributes as plain metadata, UDictionary and ScriptableComponent.
using System;
using System.Collections.Generic;

namespace Inspector
{
    /// <summary>
    /// These attributes keep none of their constructor arguments, unlike Advanced Inspector's,
    /// whose inspector reads them to order, show and describe fields.
    /// </summary>
    public class InspectAttribute : Attribute
    {
        public InspectAttribute() { }
        public InspectAttribute(int priority) { }
        public InspectAttribute(string condition, bool inverted = false) { }
    }

    public class DescriptorAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DescriptorAttribute() { }
        public DescriptorAttribute(string name) { }
    }

    public enum HelpType { Warning, Error }

    public class HelpAttribute : Attribute
    {
        public HelpAttribute(string method) { }
        public HelpAttribute(HelpType type, string message) { }
    }
    public class RestrictAttribute : Attribute { public RestrictAttribute(string method) { } }
    public class ExpandableAttribute : Attribute { public ExpandableAttribute(bool expanded = true) { } }
    public class EnumAttribute : Attribute { public EnumAttribute(bool masked) { } }
    public class RangeValueAttribute : Attribute { public RangeValueAttribute(float min, float max) { } }
    public class AdvancedInspectorAttribute : Attribute { }
    public class CreateDerivedAttribute : Attribute { }
    public class BypassAttribute : Attribute { }
    public class DisplayAsParentAttribute : Attribute { }
    public class ReadOnlyAttribute : Attribute { }
    public class DontAllowSceneObjectAttribute : Attribute { }

    [Serializable]
    public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }
}

// Global, as AudioTagBank names it without a using line.
public class ScriptableComponent : UnityEngine.ScriptableObject { }
