/*
 * Draws a localized texture in a screen rectangle with GUI.DrawTexture, tinted by Color and using
 * the chosen scale mode, alpha blending and image aspect. Play always returns false, so drawing
 * continues until something else ends the action.
 */
using UnityEngine;

using Inspector;
using Localization;

namespace Logic
{
	/// <summary>
	/// Display a texture in the Game GUI, as if it was a GUITexture.
	/// </summary>
	[AdvancedInspector]
	[Descriptor("GUI Texture")]
	[AddComponentMenu("")]
	public class GUITextureAction : LogicAction
	{
		[SerializeField]
		private TextureID texture;
		[SerializeField]
		private Rect position = new Rect(0, 0, 0, 0);
		[SerializeField]
		private Color color = Color.white;
		[SerializeField]
		private ScaleMode scaleMode = ScaleMode.ScaleAndCrop;
		[SerializeField]
		private bool alphaBlend = true;
		[SerializeField]
		private float imageAspect = 1;

		[Inspect]
		public TextureID Texture {
			get { return texture; }
			set { texture = value; }
		}
		[Inspect]
		public Rect Position {
			get { return this.position; }
			set { this.position = value; }
		}
		[Inspect]
		public Color Color {
			get { return this.color; }
			set { this.color = value; }
		}
		[Inspect]
		public ScaleMode ScaleMode {
			get { return this.scaleMode; }
			set { this.scaleMode = value; }
		}
		[Inspect]
		public bool AlphaBlend {
			get { return alphaBlend; }
			set { alphaBlend = value; }
		}
		[Inspect]
		public float ImageAspect {
			get { return imageAspect; }
			set { imageAspect = value; }
		}
		public override bool Play()
		{
			return false;
		}

		public override void Draw() {
			base.Draw();

			// Nothing is drawn while no texture is assigned.
			if (texture == null)
				return;
			
			Color oldColor = GUI.color;
			GUI.color = this.Color;
			
			// The TextureID is converted by its explicit cast. With ScaleAndCrop and imageAspect
			// 1, the image is treated as square: in a 200 by 100 rectangle it is scaled to 200 by
			// 200 and cropped to fit.
			GUI.DrawTexture(position, (Texture2D)texture, this.ScaleMode, this.AlphaBlend, this.ImageAspect);
			
			GUI.color = oldColor;
		}

	}
}
