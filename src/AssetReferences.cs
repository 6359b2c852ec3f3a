/*
 * Closes UWeakReference over Texture and Sprite as non-generic serializable classes.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureReference : UWeakReference<Texture> { }

[Serializable]
public class SpriteReference : UWeakReference<Sprite> { }
