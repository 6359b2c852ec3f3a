/*
 * Draws a horizontal GUI slider between minValue and maxValue, bound to a Float variable. Play
 * always returns false, so the action stays active until something else ends it.
 */
using UnityEngine;
using System;

using Inspector;

namespace Logic
{
	/// <summary>
	/// Draw a slider, as in GUI.HorizontalSlider.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("GUI Slider")]
	[AddComponentMenu("")]
	public class GUISliderAction : LogicAction
	{
		[Inspect]
		[Help("VariableValueType")]
		public VariableBehaviour variableValue;
		[Inspect]
		public float minValue;
		[Inspect]
		public float maxValue;
		[Inspect]
		public Rect position;
		[Inspect]
		public bool useStyle = false;
		[Inspect("IsUsingStyle", false)]
		public Color color = Color.white;
		[Inspect("IsUsingStyle", true)]
		[Expandable]
		[Bypass]
		[CreateDerived]
		private GUIStyle styleSlider = new GUIStyle();
		[Inspect("IsUsingStyle", true)]
		[Expandable]
		[Bypass]
		[CreateDerived]
		private GUIStyle styleThumb = new GUIStyle();

		public HelpAttribute VariableValueType() {
			if ((variableValue != null) && (variableValue.Type != Variable.VariableType.Float))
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
			
			// GUI.color is saved and restored so the tint affects only this slider.
			Color oldColor = GUI.color;
			GUI.color = color;
			
			// Without a Float variable the slider shows minValue and is drawn disabled, so it
			// cannot be moved. GUI.enabled is set back to true after drawing in every case.
			float value = minValue;
			if ((variableValue != null) && (variableValue.Type == Variable.VariableType.Float))
				value = (float) variableValue.Value;
			else
				GUI.enabled = false;
			
			// With a style, styleSlider draws the track and styleThumb draws the thumb.
			if (useStyle)
				value = GUI.HorizontalSlider(position, value, minValue, maxValue, styleSlider, styleThumb);
			else
				value = GUI.HorizontalSlider(position, value, minValue, maxValue);
			
			// Only a Float variable takes the slider's value.
			if ((variableValue != null) && (variableValue.Type == Variable.VariableType.Float))
				variableValue.Value = value;

			GUI.enabled = true;
			GUI.color = oldColor;
		}
	}
}
