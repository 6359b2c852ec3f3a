using UnityEngine;

using Inspector;
using Localization;

namespace Logic
{
	/// <summary>
	/// Print a message into the debug console.
	/// </summary>
	[Descriptor("Debug Message")]
	[AdvancedInspector]
	[AddComponentMenu("")]
	public class DebugMessageAction : LogicAction
	{
		[Inspect]
		[SerializeField]
		private TextID message;
		[SerializeField]
		[Inspect]
		private DebugType type;

		/// <summary>
		/// Writes the message at its type's level and resolves at once.
		/// </summary>
		public override bool Play() {
			if (type == DebugType.Error)
				Debug.LogError((string)message);
			else if (type == DebugType.Warning)
				Debug.LogWarning((string)message);
			else
				Debug.Log((string)message);
			return true;
		}
	}
}
