using UnityEngine;
using System;

using Inspector;

namespace Logic
{
	/// <summary>
	/// Just wait some time.
	/// </summary>
	[Descriptor("Empty Action")]
	[AddComponentMenu("")]
	public class EmptyAction : LogicAction
	{
		/// <summary>
		/// Resolves on the first call, so it holds the sequence for no time of its own.
		/// </summary>
		public override bool Play() { return true; }
	}
}
