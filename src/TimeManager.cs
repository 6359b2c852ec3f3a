/*
 * SetTarget picks a constant rate so the move from the current scale to the target takes duration
 * seconds, or jumps at once when duration is not positive. Ease steps current by that rate times
 * the given delta without passing the target. Example: current 1, target 0.25 and duration 3 give
 * speed 0.25, so one second of Ease leaves current at 0.75.
 */
using UnityEngine;

/// <summary>
/// Eases Time.timeScale towards a target over unscaled seconds; Pause stops time while true.
/// </summary>
public static class TimeManager {
    private static float current = 1.0f;
    private static float target = 1.0f;
    private static float speed;
    private static bool pause;

    public static bool Pause {
        get { return pause; }
        set {
            pause = value;
            Apply();
        }
    }

    public static void SetTarget(float value, float duration = 0) {
        target = value;
        speed = duration > 0 ? Mathf.Abs(target - current) / duration : 0;
        if (duration <= 0) {
            current = target;
        }
        Apply();
    }

    internal static void Ease(float deltaTime) {
        current = current < target ? Mathf.Min(current + speed * deltaTime, target) : Mathf.Max(current - speed * deltaTime, target);
        Apply();
    }

    internal static void Apply() {
        // Every change ends here: pause gives 0, else current times GameManager's GameTimeScale,
        // e.g. 0.75 × 2 = 1.5.
        Time.timeScale = pause ? 0 : current * Manager<GameManager>.Instance.GameTimeScale;
    }
}
