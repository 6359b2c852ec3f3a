using System;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// The Resources path of a texture; as a Texture2D, the texture loaded from it.
    /// </summary>
    [Serializable]
    public class TextureID
    {
        public string path;

        public static explicit operator Texture2D(TextureID id)
        {
            return Resources.Load<Texture2D>(id.path);
        }
    }
}
