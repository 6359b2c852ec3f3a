using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the named animations of its data and calls back with the name when one ends; one it has
/// no frames for ends on the next frame.
/// </summary>
public class SpriteSheetAnimator : MonoBehaviour {
    [Serializable]
    public class SheetAnimation {
        public string name;
        public int frames;
        public float framesPerSecond = 12;
    }

    public List<SheetAnimation> animations = new List<SheetAnimation>();

    private string current;
    private float endTime;
    private Action<string> onEnd;

    public string Current {
        get { return this.current; }
    }

    public void ChangeTexture(string name, Action<string> callback = null) {
        SheetAnimation animation = this.animations.Find(a => a.name == name);
        this.current = name;
        this.onEnd = callback;
        this.endTime = Time.time + (animation == null ? 0 : animation.frames / animation.framesPerSecond);
    }

    private void Update() {
        if (this.onEnd != null && Time.time >= this.endTime) {
            Action<string> callback = this.onEnd;
            this.onEnd = null;
            callback(this.current);
        }
    }
}
