/*
 * Shows a GUI label through Draw, and Play always returns false, so the action does not resolve by
 * itself. Its settings are private serialized fields exposed to the inspector through properties.
 * VariableTextType flags a text variable whose type is not String.
 */
using UnityEngine;
using System;

using Inspector;
using Localization;

namespace Logic
{
	/// <summary>
	/// Display a label using GUI.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("GUI Label")]
	[AddComponentMenu("")]
	public class GUILabelAction : LogicAction
	{
		[SerializeField]
		private TextID message = new TextID();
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

		[Inspect]
		[Help("VariableTextType")]
		public VariableBehaviour VariableText {
			get { return variableText; }
			set { variableText = value; }
		}
		public HelpAttribute VariableTextType() {
			if ((variableText != null) && (variableText.Type != Variable.VariableType.String))
				return new HelpAttribute(HelpType.Error, "Wrong Variable Type");
			return null;
		}

		[Inspect("IsVariableText")]
		public TextID Message {
			get { return message; }
			set{ message = value; }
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

		[Inspect("IsUsingStyle", false)]
		public Color Color {
			get { return color; }
			set { color = value; }
		}

		[Inspect("IsUsingStyle")]
		[Expandable]
		[CreateDerived]
		[Bypass]
		public GUIStyle Style {
			get { return style; }
			set { style = value; }
		}

		/// <summary>
		/// Any assigned text variable hides the Message field, even one of the wrong type, although
		/// Draw then falls back to the message.
		/// </summary>
		public bool IsVariableText() {
			return (VariableText == null);
		}
		public bool IsUsingStyle() {
			return UseStyle;
		}
		public override bool Play()
		{
			return false;
		}
		
		public override void Draw() {
			base.Draw();
			
			// GUI.color is shared GUI state and is restored after the label. The tint applies in
			// both branches below, though the inspector shows Color only when no style is used.
			Color oldColor = GUI.color;
			GUI.color = Color;
			
			string text;
			if ((variableText != null) && (variableText.Type == Variable.VariableType.String))
				text = (string)variableText.Value;
			else
				text = (string)message;
			
			if (useStyle)
				GUI.Label(position, text, style);
			else
				GUI.Label(position, text);
			
			GUI.color = oldColor;
		}
	}
}
