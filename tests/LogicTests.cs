/*
 * Checks the Logic actions and conditions one at a time, each on its own object built by Run. Run
 * creates the component inactive, writes the named fields in pairs and then activates it, so the
 * component has its settings when it enables, and actions that run themselves start then. The
 * tests either call Play, which returns true once the action resolves, or move the clock and read
 * variables, transforms, log messages and what the host recorded as drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Events;
using Localization;
using Logic;
using UnityEngine;
using Xunit;
using static Logic.Variable;

public class LogicTests : TestBase
{
    // An action on its own object, woken (Enable) once its fields are set.
    static T Run<T>(params object[] fields) where T : Component
    {
        T c = Inactive(typeof(T).Name, typeof(T)).GetComponent<T>();
        // fields alternates names and values, so ("message", text, "type", kind) sets two fields;
        // an odd count would index past the end.
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        c.gameObject.SetActive(true);
        return c;
    }

    static LogicReference Ref(GameObject go) { return new LogicReference { gameObject = go }; }
    static VariableContainer Value(VariableType type, object value) { return new VariableContainer { type = type, Value = value }; }
    /// <summary>
    /// A variable component that holds a container of the given type and value.
    /// </summary>
    static VariableBehaviour Var(VariableType type, object value) { return Run<VariableBehaviour>("container", Value(type, value)); }

    [Fact]
    public void ActionsRunThemselvesOnceEnabled()
    {
        var warnings = new List<string>();
        Action<LogType, string> log = (type, message) => { if (type == LogType.Warning) warnings.Add(message); };
        // playOnAwake is off, so the system plays only through the action.
        ParticleSystem fx = Run<ParticleSystem>("playOnAwake", false);
        // Warnings are collected only while the hook is attached. The message term is localized,
        // so the single warning reads Quit.
        Host.Logged += log;
        Run<DebugMessageAction>("message", new TextID { term = "Prompts/QuitGameTitle" }, "type", DebugType.Warning);
        Run<ParticlePlayAction>("system", fx, "play", true);
        Host.Run(0.1f);
        Host.Logged -= log;
        Assert.Equal(new[] { "Quit" }, warnings);
        Assert.True(fx.isPlaying);
    }

    [Fact]
    public void ModifyVariableSetsCombinesOrWaitsForItsSource()
    {
        VariableBehaviour target = Var(VariableType.Float, 5f);
        // The target starts at 5 and operand 1 is the constant 3, taken by value.
        var modify = Run<ModifyVariableAction>("target", target, "reference1", VariableReference.Value, "container1", Value(VariableType.Float, 3f));
        object After(VariableAction action) { modify.Action = action; Assert.True(modify.Play()); return modify.Target.Value; }
        // The To forms fold into the target: 5 + 3 = 8, then 8 / 3, then Set puts 3.
        Assert.Equal(8f, After(VariableAction.AdditionTo));
        Assert.Equal(8f / 3, After(VariableAction.DivisionTo));
        Assert.Equal(3f, After(VariableAction.Set));
        // The plain forms put operand 1 op operand 2 into the target, whatever it held.
        modify.Reference2 = VariableReference.Variable;
        modify.Source2 = Var(VariableType.Float, 4f);
        // Operand 2 now comes from a variable holding 4, so 3 - 4 = -1.
        Assert.Equal(-1f, After(VariableAction.Substraction));
        // String variables concatenate: foo plus bar.
        modify.Target = Var(VariableType.String, "");
        modify.Container1 = Value(VariableType.String, "foo");
        modify.Source2 = Var(VariableType.String, "bar");
        Assert.Equal("foobar", After(VariableAction.Addition));
        // With Reference1 switched to Variable and no Source1 set, Play returns false and the
        // target keeps foobar.
        modify.Reference1 = VariableReference.Variable;
        Assert.False(modify.Play());
        Assert.Equal("foobar", modify.Target.Value);
    }

    [Fact]
    public void MoverLandsExactlyOnItsAmount()
    {
        GameObject box = new GameObject("Box");
        // Well after the 0.11 s motion time, the box has moved exactly 3 along x and turned
        // exactly 90 degrees, to 4 and 3 decimals.
        Run<MoverAction>("target", Ref(box), "translation", new Vector3(3, 0, 0), "rotation", new Vector3(0, 0, 90), "motionTime", 0.11f);
        Host.Run(0.5f);
        Assert.Equal(3, box.transform.position.x, 4);
        Assert.Equal(90, box.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void EnableComponentSetsEveryMatchingComponentUpToAMissingTarget()
    {
        GameObject a = new GameObject("A", typeof(SpriteRenderer), typeof(SpriteRenderer), typeof(Camera));
        GameObject b = new GameObject("B", typeof(SpriteRenderer));
        // Type Renderer matches both SpriteRenderers on A but not its Camera. The null reference
        // ends the work there, so B stays enabled even though Play returns true.
        var enable = Run<EnableAction>("activate", false, "targets", new[] { Ref(a), Ref(null), Ref(b) });
        enable.Type = typeof(Renderer);
        Assert.True(enable.Play());
        Assert.All(a.GetComponents<SpriteRenderer>(), r => Assert.False(r.enabled));
        Assert.True(a.GetComponent<Camera>().enabled);
        Assert.True(b.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void GUIActionsDrawAndWriteBackToTheirVariableType()
    {
        VariableBehaviour text = Var(VariableType.String, "hi"), check = Var(VariableType.Boolean, false), slider = Var(VariableType.Float, 0f);
        Rect r1 = new Rect(0, 1, 9, 9), r2 = new Rect(0, 2, 9, 9), r3 = new Rect(0, 3, 9, 9), r4 = new Rect(0, 4, 9, 9);
        Run<GUILabelAction>("variableText", text, "position", r1);
        Run<GUITextAction>("variableText", text, "position", r2);
        Run<GUICheckboxAction>("message", new TextID { term = "Prompts/QuitGameButton" }, "variableValue", check, "position", r3);
        Run<GUISliderAction>("variableValue", slider, "maxValue", 1f, "position", r4);
        Run<GUISliderAction>("variableValue", check, "position", r1);
        // Host.EnterGUI queues input for the control at each rect. One frame writes the typed
        // text, the ticked box and the slider value back into their variables, each in its own
        // type.
        Host.EnterGUI(r2, "typed");
        Host.EnterGUI(r3, true);
        Host.EnterGUI(r4, 0.7f);
        Host.Frame();
        Assert.Equal(new object[] { "typed", true, 0.7f }, new[] { text.Value, check.Value, slider.Value });
        // On the next frame the label draws the new text, and the checkbox draws its localized
        // message.
        Host.Frame();
        Assert.Contains(("Label", r1, (object)"typed"), Host.Drawn);
        Assert.Contains(("Toggle", r3, (object)"Quit"), Host.Drawn);
    }

    [Fact]
    public void ClickedConditionCountsOnlyClicksSinceItsEnable()
    {
        GameObject button = new GameObject("Button", typeof(EventRouter));
        // Only clicks after the condition was enabled count: disabling and enabling it again drops
        // the earlier click until a new one comes.
        var clicked = Run<ClickedCondition>("target", button.GetComponent<EventRouter>());
        Assert.False(clicked.Play());
        Host.Send(button, "OnMouseUpAsButton");
        Assert.True(clicked.Play());
        Host.Frame();
        clicked.enabled = false;
        clicked.enabled = true;
        Assert.False(clicked.Play());
        Host.Send(button, "OnMouseUpAsButton");
        Assert.True(clicked.Play());
    }

    [Fact]
    public void CrossFadeResolvesOnceTheAnimatorLeavesTheTransition()
    {
        Animator animator = new GameObject("Animated").AddComponent<Animator>();
        var fade = Run<CrossFadeAnimatorAction>("target", Ref(animator.gameObject), "stateName", "Run");
        // Play stays false until the animator has entered and left the transition to Run: still
        // false at 0.45 s after the first frame, true by 0.55 s.
        Assert.False(fade.Play());
        Host.Frame();
        Assert.True(animator.GetNextAnimatorStateInfo(0).IsName("Run"));
        Host.Run(0.45f);
        Assert.False(fade.Play());
        Host.Run(0.1f);
        Assert.True(fade.Play());
    }

    [Fact]
    public void ParticleSpawnAddsSelfDestructOnlyWhereMissing()
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(10, 0, 0);
        GameObject plain = new GameObject("Plain", typeof(ParticleSystem)), own = new GameObject("Own", typeof(ParticleSystem), typeof(SelfDestructFX));
        var spawn = Run<ParticleSpawnAction>("target", Ref(target), "offset", Vector3.up);
        // Three spawns: the plain template with selfDestroy gets one SelfDestructFX, one that
        // already has it gets no second, and the plain one without selfDestroy gets none.
        foreach (var (template, self) in new[] { (plain, true), (own, true), (plain, false) })
        {
            Set(spawn, "template", template);
            Set(spawn, "selfDestroy", self);
            spawn.Play();
        }
        // Each copy is placed under the target at its position plus the offset; Unity's Vector3 ==
        // compares within a small tolerance.
        Assert.True(new Vector3(10, 1, 0) == target.transform.GetChild(0).position);
        Assert.Equal(new[] { 1, 1, 0 }, Array.ConvertAll(new[] { 0, 1, 2 }, i => target.transform.GetChild(i).GetComponents<SelfDestructFX>().Length));
    }

    [Fact]
    public void AudioActionResolvesWhenItsSoundEndsAndStopsItOnlyWhenAsked()
    {
        Audio.AudioItem pickup = Resources.Load<Audio.AudioItem>("Audio/Items/Pickup");
        GameObject target = new GameObject("Speaker");
        target.transform.position = new Vector3(5, 0, 0);
        var action = Run<AudioAction>("audioItem", pickup, "target", Ref(target), "parentToTarget", true);
        Host.Frame();
        Audio.AudioObject sound = Audio.AudioManager.GetPlayingAudioObjects().Single();
        Assert.Same(target.transform, sound.transform.parent);
        Assert.Equal(5, sound.transform.position.x);
        // running is read from the action's own field. It stays true while the sound plays and
        // clears when the sound ends, between 0.3 and 0.6 s, after which nothing is playing.
        Func<bool> running = () => Get<bool>(action, "running");
        Host.Run(0.3f);
        Assert.True(running() && sound.IsPlaying);
        Host.Run(0.3f);
        Assert.False(running());
        Assert.Empty(Audio.AudioManager.GetPlayingAudioObjects());

        // resolveOnStart alone leaves the music playing; adding stopOnResolve stops the pickup at
        // once, so only the Music category remains.
        Run<AudioAction>("audioItem", Resources.Load<Audio.AudioItem>("Audio/Items/Music"), "resolveOnStart", true);
        Host.Frame();
        Assert.Single(Audio.AudioManager.GetPlayingAudioObjects());
        Run<AudioAction>("audioItem", pickup, "resolveOnStart", true, "stopOnResolve", true);
        Host.Frame();
        Assert.Single(Audio.AudioManager.GetPlayingAudioObjects(), a => a.Category.name == "Music");
    }
}
