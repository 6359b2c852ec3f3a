/*
 * Sets the enabled property on every component of a chosen type found on each target GameObject,
 * and resolves in one call. The type is stored in a serializable wrapper, and the inspector offers
 * only the types that ValidComponents collects by reflection over the loaded assemblies.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Inspector;
using Utils;

namespace Logic
{
	/// <summary>
	/// Enable or Disable a component on a GameObject.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("Enable Component")]
	[AddComponentMenu("")]
	public class EnableAction : LogicAction
	{
		[SerializeField]
		[Inspect]
		private bool activate = true;
		[SerializeField]
		private TypeWrapper type = new TypeWrapper();
		[SerializeField]
		[Inspect]
		private LogicReference[] targets;

		public EnableAction() {
		}
		
		[Restrict("ValidComponents")]
		[Inspect]
		public Type Type {
			get { return type.Type; }
			set { type.Type = value; }
		}

		/// <summary>
		/// Keeps concrete types that derive from Component, excluding Component itself, and that
		/// have a public property named enabled. They are sorted by name so the inspector list is
		/// stable.
		/// </summary>
		public IList ValidComponents()
		{
			List<object> results = new List<object>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types = assembly.GetTypes();
				foreach (Type type in types) {
					PropertyInfo info = type.GetProperty("enabled");
					
					bool validType = typeof(Component).IsAssignableFrom(type);
					validType &= type != typeof(Component);
					validType &= !type.IsAbstract;
					validType &= info != null;
					
					if (validType)
						results.Add(type);
				}
			}
			results.Sort(delegate(object x, object y) {
				return string.Compare(x.ToString(), y.ToString());
			});
			return results;
		}

		public override bool Play()
		{
			for(int i = 0; i < targets.Length; i++)
			{
				GameObject gameTarget = targets[i];
				// A missing target ends the pass with true, so targets after it are not changed.
				if (gameTarget == null)
					return true;
				
				Component[] components = gameTarget.GetComponents(type.Type);
				foreach(Component component in components)
				{
					PropertyInfo info = component.GetType().GetProperty("enabled");
				
					if (info != null)
						info.SetValue(component, activate, new object[] {});
				}
			}	
			
			return true;
		}
	}
}
