// The host's part of the start: it builds the root objects of the menu and game scenes as the
// scene files would, runs frames, prints the views shown and closed and the Debug lines, and reads
// commands on standard input:
//   <Component>.<member path> [value]   call a method, or set (or print) a field or property, on
//                                       the first live component of that type
//   touch <object name>                 deliver the character's contact to that object
//   wait <seconds>                      run frames
// End of input or Application.Quit ends it. The optional argument is the save folder (a new one
// by default, so a run is a first launch).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

    static void Main(string[] args)
    {
        Host.Reset(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N")));
        Host.Logged += (type, message) => Console.WriteLine("[" + type + "] " + message);
        UIManager.OnShowedView += (view, info) => Console.WriteLine("shown: " + view.GetType().Name);
        UIManager.OnClosedView += (view, info) => Console.WriteLine("closed: " + view.GetType().Name);
        SceneManager.sceneLoaded += (scene, mode) => BuildScene(scene.name);
        SceneManager.LoadScene(MenuManager.mainScene);
        Host.Frame();

        string line;
        while (!Application.Quitted && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            if (words[0].Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (words[0] == "wait") Host.Run(float.Parse(words[1]));
                else if (words[0] == "touch") Touch(words[1]);
                else Call(words[0].Split('.'), words.Length > 1 ? words[1] : null);
            }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            Host.Frame();
        }
    }

    // The root objects of a scene, as its scene file would hold them.
    public static void BuildScene(string name)
    {
        if (name == MenuManager.mainScene)
        {
            _ = Manager<Universe>.Instance;
            _ = Manager<MenuManager>.Instance;
        }
        else if (name == MenuManager.gameScene)
        {
            Instantiate("Level/Camera");
            Instantiate("Level/Character").transform.position = new Vector3(0, 1, 0);
            Instantiate("Level/LevelGenerator");
        }
    }

    static GameObject Instantiate(string prefab) { return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab)); }

    static void Touch(string name)
    {
        GameObject target = Host.Objects.First(o => o.activeInHierarchy && (o.name == name || o.name == name + "(Clone)"));
        Collider2D character = MainCharacter.Instance.GetComponent<Collider2D>();
        Host.Send(target, "OnTriggerEnter2D", character);
        Host.Send(target, "OnCollisionEnter2D", new Collision2D
        {
            collider = character,
            contacts = new[] { new ContactPoint2D { point = target.transform.position, normal = target.transform.up } },
        });
    }

    static void Call(string[] path, string value)
    {
        object target = Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>())
            .First(c => c.GetType().Name == path[0]);
        for (int i = 1; i < path.Length - 1; i++) target = Get(target, path[i]);
        string member = path[path.Length - 1];
        MethodInfo method = target.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == (value == null ? 0 : 1));
        if (method != null)
        {
            object result = method.Invoke(target, value == null ? null : new[] { Convert(value, method.GetParameters()[0].ParameterType) });
            if (result != null) Console.WriteLine(result);
        }
        else if (value == null) Console.WriteLine(Get(target, member));
        else if (target.GetType().GetProperty(member, Members) is PropertyInfo property) property.SetValue(target, Convert(value, property.PropertyType));
        else target.GetType().GetField(member, Members).SetValue(target, Convert(value, target.GetType().GetField(member, Members).FieldType));
    }

    static object Get(object target, string member)
    {
        PropertyInfo property = target.GetType().GetProperty(member, Members);
        return property != null ? property.GetValue(target) : target.GetType().GetField(member, Members).GetValue(target);
    }

    static object Convert(string value, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
