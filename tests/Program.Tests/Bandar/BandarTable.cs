using System;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Bandar game's room for the tests: the room of a card game (CardTable: the server, the client
/// logged in and entered in room 1) with the server's phases short; the game's root and pages
/// built as their prefabs would hold them (each serialized reference a plain object).
/// </summary>
sealed class BandarTable : IDisposable
{
    readonly CardTable room;
    public readonly GameServer.Server Server;
    public readonly GameServer.Games.Bandar Game;

    public BandarTable(string gameId)
    {
        room = new CardTable(gameId);
        Server = room.Server;
        Game = (GameServer.Games.Bandar)Server.World.Games.Get(gameId);
        Game.BetSeconds = 3;
        // The dealing leaves the player time to stop his dice or hit his cards.
        Game.DealSeconds = 3;
        Game.ShowSeconds = Game.ResultSeconds = 1;
    }

    /// <summary>Runs frames until done holds, the game's clock keeping pace with the server's; fails after 15 seconds.</summary>
    public static void Until(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > 15)
            {
                throw new TimeoutException();
            }
            Thread.Sleep(2);
            double now = clock.Elapsed.TotalSeconds;
            EngineLoop.Step((float)(now - last));
            last = now;
        }
    }

    /// <summary>
    /// A root or page in a new object, its references filled (lists of objects with one for each
    /// seat), with the children that it finds by name.
    /// </summary>
    public static MonoBehaviour Build(Type type, int seats, params string[] children)
    {
        return Add(new GameObject(type.Name), type, seats, children);
    }

    /// <summary>A script added to an object, its references filled.</summary>
    public static MonoBehaviour Add(GameObject go, Type type, int seats, params string[] children)
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        MonoBehaviour script = (MonoBehaviour)Generic(go, "AddComponent", type);
        Fill(script, 0, seats, children);
        go.SetActive(active);
        return script;
    }

    /// <summary>The client's game messages with that subcmd that reached the server, for this game.</summary>
    public int Sent(int subcmd)
    {
        return room.Sent(subcmd);
    }

    public void Dispose()
    {
        room.Dispose();
    }

    /// <summary>Fills each empty serialized reference of a script with a new object, as a prefab would.</summary>
    static void Fill(MonoBehaviour target, int depth, int seats, string[] children)
    {
        for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type fieldType = field.FieldType;
                if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || field.GetValue(target) != null && !fieldType.IsArray)
                {
                    continue;
                }
                if (fieldType.IsArray && Plain(fieldType.GetElementType()))
                {
                    int count = Picture(fieldType.GetElementType()) ? 64 : seats;
                    Array items = Array.CreateInstance(fieldType.GetElementType(), count);
                    for (int i = 0; i < count; i++)
                    {
                        items.SetValue(Make(fieldType.GetElementType(), field.Name + i, target.transform, depth, seats, children), i);
                    }
                    field.SetValue(target, items);
                }
                else if (Plain(fieldType) && depth < 3)
                {
                    field.SetValue(target, Make(fieldType, field.Name, target.transform, depth, seats, children));
                }
            }
        }
    }

    /// <summary>What the scripts find beside an object of theirs, in its panel.</summary>
    static readonly string[] Siblings = { "Image", "Image1", "ImageBg", "SieveNum66" };

    /// <summary>An object with an image, a text and a button, its named children with them too; a script's own object also a raw image.</summary>
    static GameObject Part(Transform parent, string name, string[] children, bool own)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (string path in children)
        {
            Transform part = go.transform;
            foreach (string step in path.Split('/'))
            {
                Transform next = part.Find(step) ?? new GameObject(step).transform;
                next.SetParent(part, false);
                part = next;
            }
        }
        foreach (Transform part in go.GetComponentsInChildren<Transform>(true))
        {
            part.gameObject.AddComponent<Image>();
            part.gameObject.AddComponent<Text>();
            part.gameObject.AddComponent<Animator>();
            part.gameObject.AddComponent<SpriteRenderer>();
            part.gameObject.AddComponent<ParticleSystem>();
            part.gameObject.AddComponent<Button>();
        }
        if (own)
        {
            go.AddComponent<RawImage>();
        }
        return go;
    }

    static object Generic(GameObject go, string method, Type type)
    {
        return typeof(GameObject).GetMethods().First(m => m.Name == method && m.IsGenericMethod && m.GetParameters().Length == 0).MakeGenericMethod(type).Invoke(go, null);
    }

    static bool Plain(Type type)
    {
        return type == typeof(GameObject) || Picture(type) || typeof(Component).IsAssignableFrom(type);
    }

    static bool Picture(Type type)
    {
        return type == typeof(Sprite) || type == typeof(Texture);
    }

    /// <summary>
    /// A sprite, or a UI object (image, text, button, ...) holding the named children, in a panel
    /// that holds them too, as the objects a script finds beside its own.
    /// </summary>
    static object Make(Type type, string name, Transform parent, int depth, int seats, string[] children)
    {
        if (Picture(type))
        {
            Texture2D texture = new Texture2D(1, 1);
            return type == typeof(Texture) ? texture : Sprite.Create(texture, new Rect(0, 0, 1, 1), Vector2.zero);
        }
        GameObject go = Part(Part(parent, name + "Panel", Siblings, false).transform, name, children, true);
        go.SetActive(false);
        object made = go;
        if (type != typeof(GameObject))
        {
            made = Generic(go, "GetComponent", type) ?? Generic(go, "AddComponent", type);
            if (made is MonoBehaviour script && type.Assembly == typeof(LobbyManager).Assembly)
            {
                Fill(script, depth + 1, seats, children);
            }
        }
        go.SetActive(true);
        return made;
    }
}
