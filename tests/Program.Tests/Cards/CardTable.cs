using System;
using System.IO;
using System.Linq;
using System.Reflection;
using com.CalriTia.StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A card game's room for the tests: the game server stand-in, the client started by Boot,
/// logged in and entered in room 1 through LobbyManager as the program does it; the game's root
/// and pages built as their scene and prefabs would hold them (each serialized reference a plain
/// object holding the named children).
/// </summary>
sealed class CardTable : IDisposable
{
    public readonly GameServer.Server Server;
    public readonly string GameId;
    readonly string bundle;

    public CardTable(string gameId)
    {
        GameId = gameId;
        roots.Clear();
        Server = Online.Start();
        // The game counts as downloaded once its bundle file is there.
        bundle = Path.Combine(Application.persistentDataPath, "AssetBundles", gameId);
        Directory.CreateDirectory(Path.GetDirectoryName(bundle));
        File.WriteAllBytes(bundle, new byte[0]);
        LMMonoSingleton<Boot>.GetInstance().LoadAssetBundle();
        Online.LogIn(Server, "player", "secret");
        LobbyManager.GetInstance().SendRoomEnter(gameId, Server.World.Games.Get(gameId).RoomIds[0], -1);
        Until(() => CStateMachine.GetCurrentState() == CStateGame.s_stateName && SceneManager.GetActiveScene().name == gameId);
    }

    public GameServer.Account Account
    {
        get { return Server.World.Accounts["player"]; }
    }

    public static void Until(Func<bool> done)
    {
        if (!Frames.Until(done, 15f))
        {
            throw new TimeoutException();
        }
    }

    /// <summary>The client's game messages with that subcmd that reached the server, for this game.</summary>
    public int Sent(int subcmd)
    {
        return Server.Received.Count(m => m.Contains("\"gameid\":\"" + GameId + "\"") && m.Contains("\"subcmd\":" + subcmd + ","));
    }

    /// <summary>The client's messages of that lobby command that reached the server.</summary>
    public int SentCmd(int cmd)
    {
        return Server.Received.Count(m => m.StartsWith("{\"cmd\":" + cmd + ",") || m == "{\"cmd\":" + cmd + "}");
    }

    public void Dispose()
    {
        Server.Dispose();
        NetworkManager.Close();
        File.Delete(bundle);
        EngineLoop.Reset();
    }

    public static T Field<T>(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                return (T)field.GetValue(target);
            }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    public static void Click(object page, string button)
    {
        Field<Button>(page, button).onClick.Invoke();
    }

    /// <summary>
    /// A root or page in a new object, its references filled (arrays with one entry for each of
    /// count, or the length given for the field), each object holding the named children (paths
    /// with '/').
    /// </summary>
    public static T Build<T>(int count, string[] children, params (string field, int length)[] lengths) where T : MonoBehaviour
    {
        T built = Prepare<T>(count, children, lengths);
        built.gameObject.SetActive(true);
        return built;
    }

    /// <summary>As Build, but not yet started (inactive), for the test to finish its scene first.</summary>
    public static T Prepare<T>(int count, string[] children, params (string field, int length)[] lengths) where T : MonoBehaviour
    {
        CardTable.lengths = lengths.ToDictionary(l => l.field, l => l.length);
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.transform.SetParent(new GameObject("Canvas").transform, false);
        T built = go.AddComponent<T>();
        root = built;
        roots.Insert(0, built);
        Fill(built, 0, count, children);
        return built;
    }

    public static void Set(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>A part of the scene that no field holds: a new object with it, filled as Build fills.</summary>
    public static T Part<T>(int count, string[] children) where T : MonoBehaviour
    {
        return (T)Make(typeof(T), typeof(T).Name, root == null ? null : root.transform.parent, 0, count, children);
    }

    /// <summary>Puts count UI objects, each holding the named children, under parent in place of its children, as a prefab holds a list (named 1 to count).</summary>
    public static void Cells(GameObject parent, int count, params string[] children)
    {
        while (parent.transform.childCount > 0)
        {
            parent.transform.GetChild(0).SetParent(null);
        }
        for (int i = 0; i < count; i++)
        {
            Make(typeof(GameObject), (i + 1).ToString(), parent.transform, 0, 0, children);
        }
    }

    /// <summary>The root or page being built: its parts' references to it point at it.</summary>
    static MonoBehaviour root;

    /// <summary>The roots and pages built on this table, the last first: a later page's references to one point at it.</summary>
    static readonly System.Collections.Generic.List<MonoBehaviour> roots = new System.Collections.Generic.List<MonoBehaviour>();

    /// <summary>The arrays (by field name) that the prefab holds with another length than count.</summary>
    static System.Collections.Generic.Dictionary<string, int> lengths = new System.Collections.Generic.Dictionary<string, int>();

    static void Fill(MonoBehaviour target, int depth, int count, string[] children)
    {
        for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type fieldType = field.FieldType;
                if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || field.IsStatic || field.GetValue(target) != null && !fieldType.IsArray)
                {
                    continue;
                }
                Type element = fieldType.IsArray ? fieldType.GetElementType() : fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) ? fieldType.GetGenericArguments()[0] : null;
                if (element != null && Plain(element))
                {
                    int length = lengths.ContainsKey(field.Name) ? lengths[field.Name] : element == typeof(Sprite) ? 64 : count;
                    Array items = Array.CreateInstance(element, length);
                    for (int i = 0; i < length; i++)
                    {
                        items.SetValue(Make(element, field.Name + i, target.transform, depth, count, children), i);
                    }
                    field.SetValue(target, fieldType.IsArray ? items : Activator.CreateInstance(fieldType, items));
                }
                else if (fieldType != typeof(MonoBehaviour) && roots.Any(fieldType.IsInstanceOfType))
                {
                    MonoBehaviour built = roots.First(fieldType.IsInstanceOfType);
                    field.SetValue(target, target == built ? null : built);
                }
                else if (Plain(fieldType) && (depth < 4 || fieldType.Assembly != typeof(LobbyManager).Assembly))
                {
                    field.SetValue(target, Make(fieldType, field.Name, target.transform, depth, count, children));
                }
            }
        }
    }

    static object Generic(GameObject go, string method, Type type)
    {
        return typeof(GameObject).GetMethods().First(m => m.Name == method && m.IsGenericMethod && m.GetParameters().Length == 0).MakeGenericMethod(type).Invoke(go, null);
    }

    static bool Plain(Type type)
    {
        return type == typeof(GameObject) || type == typeof(Sprite) || type == typeof(Material) || type == typeof(Mesh) || typeof(Component).IsAssignableFrom(type);
    }

    static object Make(Type type, string name, Transform parent, int depth, int count, string[] children)
    {
        if (type == typeof(Sprite))
        {
            return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        }
        if (type == typeof(Material) || type == typeof(Mesh))
        {
            return Activator.CreateInstance(type);
        }
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        foreach (string path in new[] { "" }.Concat(children))
        {
            Transform part = go.transform;
            foreach (string step in path.Split('/').Where(s => s.Length > 0))
            {
                Transform next = part.Find(step) ?? new GameObject(step).transform;
                next.SetParent(part, false);
                part = next;
            }
            if (part.GetComponent<Image>() == null)
            {
                part.gameObject.AddComponent<Image>();
                part.gameObject.AddComponent<Text>().text = "0";
                part.gameObject.AddComponent<Animator>();
                part.gameObject.AddComponent<ParticleSystem>();
                part.gameObject.AddComponent<MeshFilter>();
                part.gameObject.AddComponent<MeshRenderer>();
            }
        }
        object made = go;
        if (type != typeof(GameObject))
        {
            made = Generic(go, "GetComponent", type) ?? Generic(go, "AddComponent", type);
            if (made is MonoBehaviour script && type.Assembly == typeof(LobbyManager).Assembly)
            {
                Fill(script, depth + 1, count, children);
            }
        }
        go.SetActive(true);
        return made;
    }
}
