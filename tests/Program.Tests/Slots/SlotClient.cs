using System;
using System.Collections;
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
        EngineLoop.Reset();
        Server = new GameServer.Server().Start();
        Server.AddAccount("slots", "pw");
        GameManager.GetInstance().Init();
        LoginManager.GetInstance().Init();
        NetworkManager.Init();
        NetworkManager.Connect("127.0.0.1", Server.Port);
        Until(() => Server.ClientCount > 0);
        LoginManager.GetInstance().SendLoginReq("slots", "pw");
        Until(() => LoginManager.GetInstance().mAccountBaseInfo != null);
        LobbyManager.GetInstance().SendRoomEnter(gameId, "1", 0);
        Until(() => LobbyManager.GetInstance().roomEnterBody != null);
    }

    /// <summary>Runs frames, the network's included, until done holds; fails the test when it does not.</summary>
    public void Until(Func<bool> done, float seconds = 10f)
    {
        if (!Frames.Until(() => { NetworkManager.UpdateNetwork(); return done(); }, seconds))
        {
            throw new Xunit.Sdk.XunitException("timed out waiting");
        }
    }

    /// <summary>The game messages of this game the server received with that subcmd.</summary>
    public JObject[] Sent(int subcmd)
    {
        return Server.Received.Select(JObject.Parse).Where(m => (string)m["gameid"] == GameId && (int?)m["subcmd"] == subcmd).ToArray();
    }

    /// <summary>
    /// The game root as its prefab would hold it: each serialized field that the prefab fills gets
    /// an object of its type (components on child objects, filled the same way, arrays of five),
    /// and a scroll rect a content of nine cells, each with an image.
    /// </summary>
    public static Component Build(Type type)
    {
        Component root = Add(new GameObject(type.Name), type);
        Fill(root, 0);
        return root;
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

    static void Fill(Component target, int depth)
    {
        for (Type type = target.GetType(); type != null && type.Assembly != typeof(GameObject).Assembly; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly && field.GetValue(target) == null)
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
                Child("Image", Child("cell" + i, scroll.content).transform).AddComponent<Image>();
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
            return Child(name, parent);
        }
        if (type == typeof(Sprite))
        {
            return Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
        }
        if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && depth < 4)
        {
            GameObject go = Child(name, parent);
            Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : Add(go, type);
            Fill(component, depth + 1);
            return component;
        }
        return null;
    }

    public void Dispose()
    {
        NetworkManager.Close();
        Server.Dispose();
        EngineLoop.Reset();
    }
}
