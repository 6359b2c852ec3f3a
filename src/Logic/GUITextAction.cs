/*
 * Draws an editable single-line GUI text field, and Play always returns false, so the action never
 * resolves. The text is read from a String variable when one is set, and each edit is written back
 * to it. Otherwise the text lives in a private field that starts empty and is not serialized.
 */
using UnityEngine;
using System;

using Inspector;
using Localization;

namespace Logic
{
	/// <summary>
	/// Display an editable text field using GUI.
	/// </summary>
	[Descriptor("GUI Text")]
	[AdvancedInspector]
	[AddComponentMenu("")]
	public class GUITextAction : LogicAction
	{
		[SerializeField]
		private VariableBehaviour variableText;
		[SerializeField]
		private Rect position;
		[SerializeField]
		private bool useStyle;
		[SerializeField]
		private Color color = Color.white;
		[SerializeField]
		private GUIStyle style = new GUIStyle();
		
		private string internalValue = string.Empty;

		[Help("VariableTextType")]
		[Inspect]
		public VariableBehaviour VariableText {
			get { return variableText; }
			set { variableText = value; }
		}
		public HelpAttribute VariableTextType() {
			if ((variableText != null) && (variableText.Type != Variable.VariableType.String))
				return new HelpAttribute(HelpType.Error, "Wrong Variable Type");
			return null;
		}

		[Inspect]
		public Rect Position {
			get { return position; }
			set { position = value; }
		}

		[Inspect]
		public bool UseStyle {
			get { return useStyle; }
			set { useStyle = value; }
		}

		/// <summary>
		/// Color and Style are shown alternately by the UseStyle flag, but Draw applies the tint in
		/// either case.
		/// </summary>
		[Inspect("UseStyle", false)]
		public Color Color {
			get { return color; }
			set { color = value; }
		}

		[Inspect("UseStyle", true)]
		[Expandable]
		[CreateDerived]
		[Bypass]
		public GUIStyle Style {
			get { return style; }
			set { style = value; }
		}
		
		public override bool Play()
		{
			return false;
		}
		
		public override void Draw() {
			base.Draw();
			
			Color oldColor = GUI.color;
			GUI.color = Color;
			
			string text;
			if ((variableText != null) && (variableText.Type == Variable.VariableType.String))
				text = (string)variableText.Value;
			else
				text = internalValue;
			
			if (useStyle)
				text = GUI.TextField(position, text, style);
			else
				text = GUI.TextField(position, text);
			
			// GUI.TextField returns the edited string for this pass only, so it must be stored
			// each time or the edit is lost on the next draw.
			if ((variableText != null) && (variableText.Type == Variable.VariableType.String))
				variableText.Value = text;
			else
				internalValue = text;
			
			GUI.color = oldColor;
		}
		
	}
}
