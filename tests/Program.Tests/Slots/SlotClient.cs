using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The client logged in to a game server stand-in started for the test, and in a room of one game:
/// the program's own NetworkManager, LoginManager and LobbyManager carry every message.
/// </summary>
sealed class SlotClient : IDisposable
{
    public readonly GameServer.Server Server;
    public readonly string GameId;

    public SlotClient(string gameId)
    {
        GameId = gameId;
        Server = Online.Start();
        Online.LogIn(Server);
        // The game's bundle counts as downloaded, so entering its room loads its scene.
        Directory.CreateDirectory(BundleDir);
        File.WriteAllText(Path.Combine(BundleDir, gameId), "");
        LMMonoSingleton<Boot>.GetInstance().LoadAssetBundle();
        LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(gameId, "1", 0);
        // The game's scene is loaded; the root is built into it.
        Until(() => LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody != null && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == gameId);
    }

    /// <summary>Runs frames until done holds; fails the test when it does not.</summary>
    public void Until(Func<bool> done, float seconds = 10f)
    {
        if (!Frames.Until(done, seconds))
        {
            throw new Xunit.Sdk.XunitException("timed out waiting");
        }
    }

    /// <summary>
    /// Plays the game's own time (tenths of a second) until done holds, waiting for the server's
    /// answer to the game's heartbeat whenever the game has not heard from it for four seconds.
    /// </summary>
    public static void Play(Func<bool> done, float seconds = 60f)
    {
        FieldInfo heard = typeof(NetworkManager).GetField("lastGetHeartBeatTime", BindingFlags.Static | BindingFlags.NonPublic);
        for (float t = 0; !done(); t += 0.1f)
        {
            if (t > seconds || !Frames.Until(() => Time.realtimeSinceStartup < (float)heard.GetValue(null) + 4f))
            {
                throw new Xunit.Sdk.XunitException("timed out playing");
            }
            EngineLoop.Step(0.1f);
        }
    }

    /// <summary>The payloads of the game messages with that subcmd that the server received.</summary>
    public JObject[] Sent(int subcmd)
    {
        return Server.Received.Select(JObject.Parse).Where(m => (string)m["gameid"] == GameId && (int?)m["subcmd"] == subcmd)
            .Select(m => JObject.Parse((string)m["body"]["privatedata"])).ToArray();
    }

    /// <summary>
    /// The game root as its prefab would hold it: each serialized field that the prefab fills gets
    /// an object of its type (components on child objects, filled the same way, arrays of five;
    /// objects as a button with a text, an image and the named children), and a scroll rect a
    /// content of nine cells of the given kind, each an image (its frame) holding an image (its symbol).
    /// </summary>
    public static Component Build(Type type, Type cell, string[] without, params (string name, Type type)[] children)
    {
        return Build(type, cell, without, null, children);
    }

    /// <summary>As Build, with what the prefab holds beyond that added by prepare before the root wakes.</summary>
    public static Component Build(Type type, Type cell, string[] without, Action<Component> prepare, params (string name, Type type)[] children)
    {
        // Built inactive, so it wakes with its fields set, as a prefab's instance does.
        GameObject go = new GameObject(type.Name);
        go.SetActive(false);
        Component root = Add(go, type);
        cellType = cell;
        leftEmpty = without;
        named = children;
        Fill(root, 0);
        prepare?.Invoke(root);
        go.SetActive(true);
        return root;
    }

    /// <summary>Starts the root as UILoadGameRoot does once it has instantiated the game's prefab.</summary>
    public static void Start(Component root)
    {
        root.gameObject.SendMessage("MyStart", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>A class of the game's own by its full name (most of the game's classes are internal).</summary>
    public static Type Class(string name)
    {
        return typeof(LobbyManager).Assembly.GetType(name, true);
    }

    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }

    /// <summary>Sets a field reached by a dotted path of field names, as the prefab sets it.</summary>
    public static void Set(object target, string path, object value)
    {
        string[] names = path.Split('.');
        for (int i = 0; i < names.Length - 1; i++)
        {
            target = FieldOf(target, names[i]).GetValue(target);
        }
        FieldOf(target, names[names.Length - 1]).SetValue(target, value);
    }

    /// <summary>Shortens an array field that Build filled with five to the count the prefab holds.</summary>
    public static void Take(object target, string path, int count)
    {
        Array array = (Array)Get(target, path);
        Array shorter = Array.CreateInstance(array.GetType().GetElementType(), count);
        Array.Copy(array, shorter, count);
        Set(target, path, shorter);
    }

    public static object Get(object target, string path)
    {
        foreach (string name in path.Split('.'))
        {
            target = FieldOf(target, name).GetValue(target);
        }
        return target;
    }

    static FieldInfo FieldOf(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                return field;
            }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    /// <summary>The symbols' art, a placeholder sprite for each name.</summary>
    public static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => Named(Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero), n)).ToArray();
    }

    /// <summary>Components of a kind, each on its own object, for fields that hold more than five.</summary>
    public static T[] Many<T>(int count) where T : Component
    {
        return Enumerable.Range(0, count).Select(i => new GameObject(typeof(T).Name + i).AddComponent<T>()).ToArray();
    }

    static Sprite Named(Sprite sprite, string name)
    {
        sprite.name = name;
        return sprite;
    }

    static Component Add(GameObject go, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>Fields (by name, anywhere in the root) that this prefab leaves empty.</summary>
    static string[] leftEmpty;
    /// <summary>The component of a reel's cells, and the children its objects are looked up by.</summary>
    static Type cellType;
    static (string name, Type type)[] named;

    static void Fill(Component target, int depth)
    {
        for (Type type = target.GetType(); type != null && type.Assembly != typeof(GameObject).Assembly; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly && field.GetValue(target) == null && !leftEmpty.Contains(field.Name))
                {
                    object value = Make(field.FieldType, field.Name, target.transform, depth);
                    if (value != null)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }
        ScrollRect scroll = target as ScrollRect;
        if (scroll != null && scroll.content == null)
        {
            scroll.content = (RectTransform)Child("content", scroll.transform).transform;
            for (int i = 0; i < 9; i++)
            {
                GameObject cell = Child("cell" + i, scroll.content);
                cell.AddComponent<Image>();
                Child("Image", cell.transform).AddComponent<Image>();
                Add(cell, cellType);
            }
        }
    }

    static object Make(Type type, string name, Transform parent, int depth)
    {
        if (type.IsArray)
        {
            Type element = type.GetElementType();
            Array array = Array.CreateInstance(element, 5);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(Make(element, name + i, parent, depth), i);
            }
            return array;
        }
        if (type == typeof(GameObject))
        {
            // A prefab's object: a button on an image, with a text and an image inside.
            GameObject go = Child(name, parent);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            Child("Text", go.transform).AddComponent<Text>();
            Child("Image", go.transform).AddComponent<Image>();
            foreach ((string name, Type type) child in named)
            {
                Add(Child(child.name, go.transform), child.type);
            }
            return go;
        }
        if (type == typeof(Sprite))
        {
            return Named(Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero), name);
        }
        if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && depth < 4)
        {
            GameObject go = Child(name, parent);
            if (typeof(Selectable).IsAssignableFrom(type))
            {
                go.AddComponent<Image>();
            }
            Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : Add(go, type);
            Fill(component, depth + 1);
            return component;
        }
        return null;
    }

    static string BundleDir
    {
        get { return Path.Combine(Application.persistentDataPath, "AssetBundles"); }
    }

    public void Dispose()
    {
        File.Delete(Path.Combine(BundleDir, GameId));
        Server.Dispose();
        EngineLoop.Reset();
    }
}
