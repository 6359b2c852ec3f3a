using System;
using System.Globalization;
using UnityEngine;

namespace Logic
{
	public static class Variable
	{
		public enum VariableType { String, Boolean, Float, Bounds, Rect }
		public enum VariableAction { Set, Addition, AdditionTo, Substraction, SubstractionTo, Multiplication, MultiplicationTo, Division, DivisionTo }
		public enum VariableReference { Variable, Value }

		/// <summary>
		/// A value of one of the variable types; a value set is converted to the container's type.
		/// </summary>
		[Serializable]
		public struct VariableContainer
		{
			public VariableType type;
			[SerializeField]
			private string text;
			[SerializeField]
			private bool flag;
			[SerializeField]
			private float number;
			[SerializeField]
			private Bounds bounds;
			[SerializeField]
			private Rect rect;

			public object Value {
				get {
					switch (type) {
						case VariableType.String: return text;
						case VariableType.Boolean: return flag;
						case VariableType.Float: return number;
						case VariableType.Bounds: return bounds;
						default: return rect;
					}
				}
				set {
					switch (type) {
						case VariableType.String: text = Convert.ToString(value, CultureInfo.InvariantCulture); break;
						case VariableType.Boolean: flag = Convert.ToBoolean(value); break;
						case VariableType.Float: number = Convert.ToSingle(value, CultureInfo.InvariantCulture); break;
						case VariableType.Bounds: bounds = (Bounds)value; break;
						default: rect = (Rect)value; break;
					}
				}
			}

			/// <summary>
			/// Set gives b; the other actions give a op b on a Float, and Addition joins a String.
			/// An action a's type doesn't allow leaves a as it is.
			/// </summary>
			public static VariableContainer Modify(VariableContainer a, VariableContainer b, VariableAction action) {
				if (action == VariableAction.Set)
					return b;
				if ((a.type == VariableType.String) && ((action == VariableAction.Addition) || (action == VariableAction.AdditionTo)))
					a.text += Convert.ToString(b.Value, CultureInfo.InvariantCulture);
				else if (a.type == VariableType.Float) {
					float x = a.number, y = Convert.ToSingle(b.Value, CultureInfo.InvariantCulture);
					switch (action) {
						case VariableAction.Addition: case VariableAction.AdditionTo: a.number = x + y; break;
						case VariableAction.Substraction: case VariableAction.SubstractionTo: a.number = x - y; break;
						case VariableAction.Multiplication: case VariableAction.MultiplicationTo: a.number = x * y; break;
						default: a.number = x / y; break;
					}
				}
				return a;
			}
		}
	}
}
