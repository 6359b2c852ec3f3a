using UnityEngine;

namespace Logic
{
	/// <summary>
	/// A typed value on an object, read and written by actions.
	/// </summary>
	public class VariableBehaviour : MonoBehaviour
	{
		[SerializeField]
		private Variable.VariableContainer container;

		public Variable.VariableType Type {
			get { return container.type; }
		}
		public object Value {
			get { return container.Value; }
			set { container.Value = value; }
		}
		public Variable.VariableContainer Container {
			get { return container; }
			set { container = value; }
		}
	}
}
