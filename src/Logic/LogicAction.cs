using UnityEngine;

namespace Logic
{
	/// <summary>
	/// A step of visual scripting that runs itself: once enabled it calls Enable, then Play every
	/// frame until Play returns true, then Disable. Draw is called on each GUI pass while it runs.
	/// </summary>
	public abstract class LogicAction : MonoBehaviour
	{
		private bool running;

		public virtual void Enable() { }
		public virtual void Disable() { }
		public virtual void Draw() { }
		/// <summary>
		/// Called on a copied action so that it stops sharing what it holds with its original.
		/// </summary>
		public virtual void Copy() { }
		/// <summary>
		/// Returns true once the step is resolved.
		/// </summary>
		public abstract bool Play();

		private void OnEnable() {
			running = true;
			Enable();
		}
		private void Update() {
			if (running && Play())
				Resolve();
		}
		private void OnGUI() {
			if (running)
				Draw();
		}
		/// <summary>
		/// Disabled before it resolves, the step still gets its Disable.
		/// </summary>
		private void OnDisable() {
			if (running)
				Resolve();
		}
		private void Resolve() {
			running = false;
			Disable();
		}
	}
}
