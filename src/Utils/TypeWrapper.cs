using System;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// A type kept by its assembly-qualified name, so that it can be serialized.
    /// </summary>
    [Serializable]
    public class TypeWrapper
    {
        [SerializeField]
        private string typeName;

        public Type Type
        {
            get { return string.IsNullOrEmpty(typeName) ? null : Type.GetType(typeName); }
            set { typeName = value == null ? null : value.AssemblyQualifiedName; }
        }
    }
}
