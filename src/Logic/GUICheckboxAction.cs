/*
 * Draw renders a GUI toggle, and Play always returns false, so the action never resolves by
 * itself. The label comes from a String variable when one is set, otherwise from the localized
 * message. The checked state is read from and written back to a Boolean variable when one is set.
 * Otherwise it is kept in a private field that lasts as long as this component.
 */
using UnityEngine;
using System;

using Inspector;
using Localization;

namespace Logic
{
	/// <summary>
	/// Draw a checkbox, as in GUI.Toggle.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("GUI Checkbox")]
	[AddComponentMenu("")]
	public class GUICheckboxAction : LogicAction
	{
		[Inspect("IsVariableText")]
		public TextID message = new TextID();
		[Inspect]
		[Help("VariableTextType")]
		public VariableBehaviour variableText;
		[Inspect]
		[Help("VariableValueType")]
		public VariableBehaviour variableValue;
		[Inspect]
		public Rect position;
		[Inspect]
		public bool useStyle = false;
		[Inspect("IsUsingStyle", false)]
		private Color color = Color.white;
		[Inspect("IsUsingStyle")]
		[Expandable]
		[Bypass]
		[CreateDerived]
		public GUIStyle style = new GUIStyle();
		
		private bool internalValue;
		
		/// <summary>
		/// Named by the message field's Inspect attribute; it returns true only when no text
		/// variable is set, so the message shows only then.
		/// </summary>
		public bool IsVariableText() {
			return (variableText == null);
		}
		public HelpAttribute VariableTextType() {
			if ((variableText != null) && (variableText.Type != Variable.VariableType.String))
				return new HelpAttribute(HelpType.Error, "Wrong Variable Type");
			return null;
		}
		public HelpAttribute VariableValueType() {
			if ((variableValue != null) && (variableValue.Type != Variable.VariableType.Boolean))
				return new HelpAttribute(HelpType.Error, "Wrong Variable Type");
			return null;
		}
		public bool IsUsingStyle() {
			return useStyle;
		}

		public override bool Play()
		{
			return false;
		}
		public override void Draw() {
			base.Draw();
			
			// GUI.color is global GUI state, so it is saved here and restored at the end to leave
			// later GUI drawing untinted.
			Color oldColor = GUI.color;
			GUI.color = color;
			
			string text;
			if ((variableText != null) && (variableText.Type == Variable.VariableType.String))
				text = (string)variableText.Value;
			else
				text = (string)message;
			
			bool value;
			if ((variableValue != null) && (variableValue.Type == Variable.VariableType.Boolean))
				value = (bool) variableValue.Value;
			else
				value = internalValue;
			
			if (useStyle)
				value = GUI.Toggle(position, value, text, style);
			else
				value = GUI.Toggle(position, value, text);
			
			if ((variableValue != null) && (variableValue.Type == Variable.VariableType.Boolean))
				variableValue.Value = value;
			else
				internalValue = value;
			
			GUI.color = oldColor;
		}
	}
}
