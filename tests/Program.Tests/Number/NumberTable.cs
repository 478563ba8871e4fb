using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using com.CalriTia.StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A number game's table for the tests: the game server stand-in with short phases, the client
/// online (Online) and seated in room 1 through LobbyManager as the program does it, and the game's root built as its scene would hold it (each serialized reference a
/// plain object) and started as UILoadGameRoot starts it.
/// </summary>
sealed class NumberTable : IDisposable
{
    public readonly GameServer.Server Server;
    public readonly GameServer.Games.NumberGame Game;
    readonly string bundle;

    public NumberTable(string gameId, long maxBet = 1000000, int betSeconds = 4)
    {
        Server = Online.Start();
        Game = (GameServer.Games.NumberGame)Server.World.Games.Get(gameId);
        Game.MaxGold = maxBet;
        Game.BetSeconds = betSeconds;
        Game.StopSeconds = Game.DealSeconds = Game.ResultSeconds = 1;
        // The game counts as downloaded once its bundle file is there.
        bundle = Path.Combine(Application.persistentDataPath, "AssetBundles", gameId);
        Directory.CreateDirectory(Path.GetDirectoryName(bundle));
        File.WriteAllBytes(bundle, new byte[0]);
        LMMonoSingleton<Boot>.GetInstance().LoadAssetBundle();
        Online.LogIn(Server);
        LobbyManager.GetInstance().SendRoomEnter(gameId, "1", -1);
        Until(() => CStateMachine.GetCurrentState() == CStateGame.s_stateName && SceneManager.GetActiveScene().name == gameId);
    }

    public static void Until(Func<bool> done)
    {
        if (!Frames.Until(done, 15f))
        {
            throw new TimeoutException();
        }
    }

    /// <summary>
    /// The game's root in a new object, its references filled, the parts that it finds by
    /// hierarchy added by parts, then started.
    /// </summary>
    public T Root<T>(Action<T> parts) where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T root = go.AddComponent<T>();
        scene = go.transform;
        Fill(root, 0);
        parts(root);
        go.SetActive(true);
        Started = root;
        typeof(T).GetMethod("MyStart", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(root, null);
        return root;
    }

    public MonoBehaviour Started { get; private set; }

    /// <summary>A property of the started root (the chips, the balance, the periode, ...).</summary>
    public T Value<T>(string property)
    {
        return (T)Started.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(Started);
    }

    /// <summary>Clicks a button of the root, found by a path of fields from it (an int picks an item of an array).</summary>
    public void Click(params object[] path)
    {
        object at = Started;
        foreach (object step in path)
        {
            at = step is int index ? ((IList)at)[index] : at.GetType().GetField((string)step, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(at);
        }
        ((Button)at).onClick.Invoke();
    }

    /// <summary>The server's game messages with that subcmd that the client sent.</summary>
    public int Sent(int subcmd)
    {
        return Server.Received.Count(m => m.Contains("\"gameid\":\"" + Game.Id + "\"") && m.Contains("\"subcmd\":" + subcmd + ","));
    }

    public void Dispose()
    {
        Server.Dispose();
        File.Delete(bundle);
        NetworkManager.Close();
        EngineLoop.Reset();
    }

    /// <summary>A serialized field of a script.</summary>
    public static T Get<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>A new script under the object of a field, as a part of the scene.</summary>
    public static T Part<T>(object target, string name) where T : Component
    {
        return (T)Make(typeof(T), typeof(T).Name, Get<Component>(target, name).transform, 1);
    }

    /// <summary>Cells (children) of the object of a field.</summary>
    public static void Cells(object target, string name, int count)
    {
        Cells(Get<GameObject>(target, name), count);
    }

    public static void Cells(GameObject root, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Make(typeof(GameObject), root.name + i, root.transform, 9);
        }
    }

    /// <summary>The table's layouts under the chips script, each with the two layers (horizontal, vertical) that it tilts.</summary>
    public static void Layouts(Component chips, params string[] items)
    {
        foreach (string item in items)
        {
            Transform layout = Get<Component>(chips, item).transform;
            layout.SetParent(chips.transform, false);
            Cells(layout.GetChild(0).gameObject, 1);
            Cells(layout.GetChild(1).gameObject, 1);
        }
    }

    /// <summary>Each content of a list page put in a viewport of a scroll view (slide, a script on the view).</summary>
    public static void Scrolled(object page, Type slide, params string[] contents)
    {
        foreach (string content in contents)
        {
            Component view = (Component)Make(slide, "scroll", scene, 1);
            GameObject viewport = new GameObject("viewport");
            viewport.transform.SetParent(view.transform, false);
            Get<GameObject>(page, content).transform.SetParent(viewport.transform, false);
        }
    }

    /// <summary>A history page's row (mItemPrefabH): a button with five texts, the round's at periode and its type next.</summary>
    public static void Rows(object page, int periode)
    {
        GameObject row = new GameObject("row");
        row.AddComponent<Button>();
        for (int i = 0; i < 5; i++)
        {
            GameObject text = new GameObject(i == periode ? "text_periode" : i == periode + 1 ? "text_type" : "text");
            text.transform.SetParent(row.transform, false);
            text.AddComponent<Text>();
        }
        page.GetType().GetField("mItemPrefabH", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, row);
    }

    const int Items = 60;
    /// <summary>The root's object: the filled objects are laid out under it, so a page that closes does not hide another's parts.</summary>
    static Transform scene;

    /// <summary>Fills each empty serialized reference of a script with a new object, as a scene would.</summary>
    static void Fill(object target, int depth)
    {
        for (Type type = target.GetType(); type != null && type.Assembly == typeof(LobbyManager).Assembly; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                {
                    continue;
                }
                Type fieldType = field.FieldType;
                object value = field.GetValue(target);
                // Each field's objects have a holder of their own under the root, as a parent that the scripts may show or hide, with a spare child first.
                Transform parent = new GameObject(field.Name).transform;
                parent.SetParent(scene, false);
                Make(typeof(GameObject), "spare", parent, 9);
                if (fieldType.IsArray && Plain(fieldType.GetElementType()) && (value == null || ((Array)value).Length == 0))
                {
                    Array items = Array.CreateInstance(fieldType.GetElementType(), Items);
                    for (int i = 0; i < Items; i++)
                    {
                        items.SetValue(Make(fieldType.GetElementType(), field.Name + i, parent, depth), i);
                    }
                    field.SetValue(target, items);
                }
                else if (value is IList list && fieldType.IsGenericType && fieldType.GetGenericArguments()[0].IsDefined(typeof(SerializableAttribute)))
                {
                    while (list.Count < 16)
                    {
                        list.Add(Activator.CreateInstance(fieldType.GetGenericArguments()[0]));
                    }
                }
                else if (value == null && Plain(fieldType) && depth < 4)
                {
                    field.SetValue(target, Make(fieldType, field.Name, parent, depth));
                }
            }
        }
    }

    static bool Plain(Type type)
    {
        return type == typeof(GameObject) || type == typeof(Sprite) || typeof(Component).IsAssignableFrom(type);
    }

    static object Generic(GameObject go, string method, Type type)
    {
        return typeof(GameObject).GetMethods().First(m => m.Name == method && m.IsGenericMethod && m.GetParameters().Length == 0).MakeGenericMethod(type).Invoke(go, null);
    }

    /// <summary>An object of that type: a sprite, or a UI object with an image and a text, and four such children (Image, Text, Text1, Text2).</summary>
    static object Make(Type type, string name, Transform parent, int depth)
    {
        if (type == typeof(Sprite))
        {
            return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        }
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        foreach (string child in new[] { "", "Image", "Text", "Text1", "Text2" })
        {
            GameObject part = child.Length == 0 ? go : new GameObject(child);
            part.transform.SetParent(child.Length == 0 ? parent : go.transform, false);
            part.AddComponent<Image>();
            part.AddComponent<Text>();
            part.AddComponent<RawImage>();
        }
        object made = go;
        if (type != typeof(GameObject))
        {
            made = Generic(go, "GetComponent", type) ?? Generic(go, "AddComponent", type);
            if (made is MonoBehaviour script && type.Assembly == typeof(LobbyManager).Assembly)
            {
                Fill(script, depth + 1);
            }
        }
        go.SetActive(true);
        return made;
    }
}
