using Inspector;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This is only for development, as a debug tool. Should never be in live.
/// </summary>
public class DebugManager : Manager<DebugManager> {
	[SerializeField]
	private bool bypassUnavailableContentWarning = false;
	public bool BypassUnavailableContentWarning {
		// Always false whatever the serialized field holds.
		get { return false; }
		}

	[SerializeField]
	private bool unlockAllItems = false;
	public bool UnlockAllItems {
		// Always false; the serialized flag has no effect through this property.
		get { return false; }
	}
}
