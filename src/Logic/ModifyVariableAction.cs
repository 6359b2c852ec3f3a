/*
 * Writes a new value into a target variable, computed by VariableContainer.Modify from one or two
 * operands. Each operand is taken either from another variable or from a literal container. Set
 * and the actions named with To pass the target's current container and the first operand to
 * Modify. The plain arithmetic actions pass the first and second operands and overwrite the
 * target. Play does the whole change in one call: it returns true on success and false while the
 * target or a needed source variable is missing. The other members drive which fields and actions
 * the inspector shows.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Inspector;

namespace Logic
{
	/// <summary>
	/// Changes the value contained by a Variable. If the Variable doesn't allow a specific Action, the Action will be ignored.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("Modify Variable")]
	[AddComponentMenu("")]
	public class ModifyVariableAction : LogicAction
	{
		[SerializeField]
		private VariableBehaviour target;
		[SerializeField]
		private Variable.VariableAction action;
		[SerializeField]
		private Variable.VariableReference reference1;
		[SerializeField]
		private Variable.VariableContainer container1;
		[SerializeField]
		private VariableBehaviour source1;
		[SerializeField]
		private Variable.VariableReference reference2;
		[SerializeField]
		private Variable.VariableContainer container2 = new Variable.VariableContainer();
		[SerializeField]
		private VariableBehaviour source2;
		
		[Inspect]
		public VariableBehaviour Target {
			get { return target; }
			set { target = value; }
		}

		public bool IsTarget() {
			return (target != null);
		}

		[Inspect("IsTarget")]
		[Restrict("RestrictAction")]
		public Variable.VariableAction Action {
			get { return action; }
			set { action = value; }
		}

		/// <summary>
		/// Set is offered for every type. Boolean, Bounds and Rect get only Set, and String also
		/// gets the two Addition actions. Every other type gets all nine actions. With no target
		/// the list is empty.
		/// </summary>
		public IList RestrictAction() {
			List<object> list = new List<object>();
			if (target == null)
				return list;
			
			list.Add(Variable.VariableAction.Set);
			if ((target.Type != Variable.VariableType.Boolean) && (target.Type != Variable.VariableType.Bounds) && (target.Type != Variable.VariableType.Rect)) {
				list.Add(Variable.VariableAction.Addition);
				list.Add(Variable.VariableAction.AdditionTo);
				
				if (target.Type != Variable.VariableType.String) {
					list.Add(Variable.VariableAction.Division);
					list.Add(Variable.VariableAction.DivisionTo);
					list.Add(Variable.VariableAction.Multiplication);
					list.Add(Variable.VariableAction.MultiplicationTo);
					list.Add(Variable.VariableAction.Substraction);
					list.Add(Variable.VariableAction.SubstractionTo);
				}
			}
			return list;
		}

		[Inspect]
		public Variable.VariableReference Reference1 {
			get { return reference1; }
			set { reference1 = value; }
		}
		[Inspect("IsRefVariable")]
		public VariableBehaviour Source1 {
			get { return source1; }
			set { source1 = value; }
		}
		public bool IsRefVariable() {
			return (reference1 == Variable.VariableReference.Variable);
		}

		[Inspect("IsRefVariable", false)]
		[DisplayAsParent]
		public Variable.VariableContainer Container1 {
			get { return container1; }
			set { container1 = value; }
		}
		
		[Inspect("ShowSecondReference")]
		public Variable.VariableReference Reference2 {
			get { return reference2; }
			set { reference2 = value; }
		}
		/// <summary>
		/// Only the four two-operand actions show a second operand; the To forms and Set use the
		/// target itself as their other input.
		/// </summary>
		public bool ShowSecondReference() {
			if ((action == Variable.VariableAction.Addition)
				|| (action == Variable.VariableAction.Division)
				|| (action == Variable.VariableAction.Multiplication)
				|| (action == Variable.VariableAction.Substraction))
				return true;
			return false;
		}
		
		[Inspect("ShowSecondVariable")]
		public VariableBehaviour Source2 {
			get { return source2; }
			set { source2 = value; }
		}
		public bool ShowSecondVariable() {
			if (!ShowSecondReference())
				return false;
			return (reference2 == Variable.VariableReference.Variable);
		}

		[Inspect("ShowSecondContainer")]
		[DisplayAsParent]
		public Variable.VariableContainer Container2 {
			get { return container2; }
			set { container2 = value; }
		}
		public bool ShowSecondContainer() {
			if (!ShowSecondReference())
				return false;
			return (reference2 == Variable.VariableReference.Value);
		}

		/// <summary>
		/// Warns only when both source1 and the target are set and their types differ; Play still
		/// calls Modify with mismatched types.
		/// </summary>
		public HelpAttribute Help() {
			if ((source1 == null) || (target == null))
				return null;
			
			if (source1.Type != target.Type)
				return new HelpAttribute(HelpType.Warning, "The target variable and the source variable are not from the same type. Be sure their type can be implicitly cast from one to another.");
			
			return null;
		}

		public override bool Play()
		{
			if (target == null)
				return false;
			
			Variable.VariableContainer modifier;
			
			// A missing source1 leaves the target unchanged and the action unresolved, so Play
			// keeps returning false until it is set.
			if (reference1 == Variable.VariableReference.Variable) {
				if (source1 == null)
					return false;
				modifier = source1.Container;
			}
			else
				modifier = container1;
			
			if ((action == Variable.VariableAction.Set)
			|| (action == Variable.VariableAction.AdditionTo)
			|| (action == Variable.VariableAction.DivisionTo)
			|| (action == Variable.VariableAction.MultiplicationTo)
			|| (action == Variable.VariableAction.SubstractionTo))
			{
				target.Container = Variable.VariableContainer.Modify(target.Container, modifier, action);
			}
			else {
				Variable.VariableContainer modifier2;
				if (reference2 == Variable.VariableReference.Variable) {
					if (source2 == null)
						return false;
					modifier2 = source2.Container;
				}
				else
					modifier2 = container2;
				
				// Here the target's old value is not an input. For Addition with operands 2 and 3,
				// the target receives whatever Modify returns for 2 and 3, whatever it held
				// before.
				target.Container = Variable.VariableContainer.Modify(modifier, modifier2, action);
			}
			return true;
		}
	}
}
