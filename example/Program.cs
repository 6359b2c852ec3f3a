// The host's part of the start: it builds the root objects of the menu and game scenes as the
// scene files would, runs frames, prints the views shown and closed and the Debug lines, and reads
// commands on standard input:
//   <Component>.<member path> [value]   call a method, or set (or print) a field or property, on
//                                       the first live component of that type, or else a static
//                                       member of a type of that name
//   <object name>:<Component>.<member path>   the same on the live object of that name
//   touch <object name>                 deliver the character's contact to that object (or
//                                       <parent>/<object name> where the name repeats)
//   leave <object name>                 end the character's contact with that object
//   back                                press the back key for a frame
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
                else if (words[0] == "touch" || words[0] == "leave") Contact(words[1], words[0] == "touch" ? "Enter" : "Exit");
                else if (words[0] == "back") { Host.SetKey(KeyCode.Escape, true); Host.Frame(); Host.SetKey(KeyCode.Escape, false); }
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

    // The character's contact with the object begins ("Enter") or ends ("Exit"); "Parent/Child"
    // names an object whose name repeats by its parent's.
    static void Contact(string name, string phase)
    {
        string[] names = name.Split('/');
        string last = names[names.Length - 1];
        GameObject target = Host.Objects.First(o => o.activeInHierarchy && (o.name == last || o.name == last + "(Clone)")
            && (names.Length == 1 || o.transform.parent != null && o.transform.parent.name == names[0]));
        Collider2D character = MainCharacter.Instance.GetComponent<Collider2D>();
        Host.Send(target, "OnTrigger" + phase + "2D", character);
        Host.Send(target, "OnCollision" + phase + "2D", new Collision2D
        {
            collider = character,
            contacts = new[] { new ContactPoint2D { point = target.transform.position, normal = target.transform.up } },
        });
    }

    static void Call(string[] path, string value)
    {
        // "Object:Component" takes the component on the live object of that name. No live component
        // of that name: a type of that name among the game's and the stand-in's, whose static member
        // is reached with a null instance.
        string[] named = path[0].Split(':');
        string component = named[named.Length - 1];
        object target = Host.Objects.Where(o => o.activeInHierarchy && (named.Length == 1 || o.name == named[0])).SelectMany(o => o.GetComponents<Component>())
            .FirstOrDefault(c => c.GetType().Name == component);
        Type type = target?.GetType() ?? typeof(MenuManager).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes()).First(t => t.Name == component);
        for (int i = 1; i < path.Length - 1; i++) type = (target = Get(type, target, path[i])).GetType();
        string member = path[path.Length - 1];
        MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == (value == null ? 0 : 1));
        if (method != null)
        {
            object result = method.Invoke(target, value == null ? null : new[] { Convert(value, method.GetParameters()[0].ParameterType) });
            if (result != null) Console.WriteLine(result);
        }
        else if (value == null) Console.WriteLine(Get(type, target, member));
        else if (type.GetProperty(member, Members) is PropertyInfo property) property.SetValue(target, Convert(value, property.PropertyType));
        else type.GetField(member, Members).SetValue(target, Convert(value, type.GetField(member, Members).FieldType));
    }

    static object Get(Type type, object target, string member)
    {
        PropertyInfo property = type.GetProperty(member, Members);
        return property != null ? property.GetValue(target) : type.GetField(member, Members).GetValue(target);
    }

    static object Convert(string value, Type type)
    {
        return type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
