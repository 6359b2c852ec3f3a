// Stand-in for the Advanced Inspector package: its attributes as plain metadata, UDictionary and ScriptableComponent.
using System;
using System.Collections.Generic;

namespace Inspector
{
    public enum HelpType { Warning, Error }

    public class InspectAttribute : Attribute
    {
        public string Condition { get; }
        public bool Inverted { get; }
        public int Priority { get; }
        public InspectAttribute() { }
        public InspectAttribute(int priority) { Priority = priority; }
        public InspectAttribute(string condition, bool inverted = false) { Condition = condition; Inverted = inverted; }
    }

    public class DescriptorAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DescriptorAttribute() { }
        public DescriptorAttribute(string name) { Name = name; }
    }

    public class HelpAttribute : Attribute
    {
        public string Method { get; }
        public HelpType Type { get; }
        public string Message { get; }
        public HelpAttribute(string method) { Method = method; }
        public HelpAttribute(HelpType type, string message) { Type = type; Message = message; }
    }

    public class RestrictAttribute : Attribute
    {
        public string Method { get; }
        public RestrictAttribute(string method) { Method = method; }
    }

    public class ExpandableAttribute : Attribute
    {
        public bool Expanded { get; }
        public ExpandableAttribute(bool expanded = true) { Expanded = expanded; }
    }

    public class EnumAttribute : Attribute
    {
        public bool Masked { get; }
        public EnumAttribute(bool masked) { Masked = masked; }
    }

    public class RangeValueAttribute : Attribute
    {
        public float Min { get; }
        public float Max { get; }
        public RangeValueAttribute(float min, float max) { Min = min; Max = max; }
    }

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
