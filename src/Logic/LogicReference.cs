using System;
using UnityEngine;

namespace Logic
{
	/// <summary>
	/// A reference to a GameObject, used as one.
	/// </summary>
	[Serializable]
	public class LogicReference
	{
		public GameObject gameObject;

		public static implicit operator GameObject(LogicReference reference) {
			return reference == null ? null : reference.gameObject;
		}
	}
}
