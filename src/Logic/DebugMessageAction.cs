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
	}
}
