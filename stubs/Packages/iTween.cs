// Stand-in for the iTween package: tweens run in the frame loop as a component on their target,
// sending their onupdate and oncomplete messages by name.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutQuad }
    public enum LoopType { none }

    Hashtable args;
    bool shake;
    float elapsed, duration, from, to;
    Vector3 start, amount;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    static iTween Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
        return tween;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        tween.from = System.Convert.ToSingle(args["from"]);
        tween.to = System.Convert.ToSingle(args["to"]);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        tween.shake = true;
        tween.start = target.transform.localPosition;
        tween.amount = (Vector3)args["amount"];
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
    }

    // The one ease type the game names.
    static float Ease(float t) { return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t; }

    void Message(string key, object value)
    {
        if (!args.ContainsKey(key)) return;
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        target.SendMessage((string)args[key], value);
    }

    void Update()
    {
        // Time here is scaled delta time. The tween reads only time, from, to, amount and the
        // onupdate and oncomplete keys, so easetype, delay and looptype are ignored, while iTween
        // honours them.
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        if (shake)
            transform.localPosition = t < 1 ? start + Vector3.Scale(amount, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1 - t) : start;
        else
            Message("onupdate", from + (to - from) * Ease(t));
        if (t < 1) return;
        Destroy(this);
        Message("oncomplete", null);
    }
}
