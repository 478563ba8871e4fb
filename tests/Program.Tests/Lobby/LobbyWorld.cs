using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.CalriTia.StateMachine;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test's lobby: the game server stand-in on a free loopback port, and the client started as
/// the program starts it. Boot initialises the managers, the network and the state machine, the
/// Login scene is entered, and its UILogin connects from the config.
/// </summary>
sealed class LobbyWorld : IDisposable
{
    public readonly Server Server = new Server().Start();

    /// <summary>The device's data folder of this test: downloaded bundles and the preferences.</summary>
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "lobby-" + Guid.NewGuid().ToString("N"));

    public LobbyWorld()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        EngineLoop.Reset();
        PlayerPrefs.SetInt(GameConfig.SETTING_MUSIC, 0);
        PlayerPrefs.SetInt(GameConfig.SETTING_SOUND, 0);
        PlayerPrefs.SetString(GameConfig.LANGUAGE_TAG, "EN");
        PlayerPrefs.SetString("TIME_CLICL_DEPOSIT", "0");
        PlayerPrefs.SetString("TIME_CLICL_WITHDRAW", "0");
        PlayerPrefs.SetString("TIME_CLICL_WITHDRAW_GARTARO", "0");
        NetworkManager.Close();
        NetworkManager.mStrServerIp = string.Empty;
        CStateMachine.Clear();
        GameManager.GetInstance().josnConfigData = new JosnConfigData { ip_data = new List<IPData> { new IPData { ip = "127.0.0.1", port = Server.Port } } };
        Boot.GetInstance();
        Frames.Run(1);
        Enter("CStateLogin", "Login");
        Page<UILogin>("showTestWord", Add<Text>());
        Assert.True(Frames.Until(() => NetworkManager.GetNetStatus() == enConnectStatus.enConnectStatus_Connected));
    }

    public void Dispose()
    {
        NetworkManager.Close();
        Server.Dispose();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }

    /// <summary>A game's bundle as if downloaded before.</summary>
    public void Install(string gameId)
    {
        Directory.CreateDirectory(Path.Combine(DataPath, "AssetBundles"));
        File.WriteAllBytes(Path.Combine(DataPath, "AssetBundles", gameId), new byte[] { 1 });
    }

    /// <summary>Changes the state as the game does and waits for its scene.</summary>
    public static void Enter(string state, string scene)
    {
        CStateMachine.ChangeState(state);
        Assert.True(Frames.Until(() => CStateMachine.GetCurrentState() == state && SceneManager.GetActiveScene().name == scene));
    }

    /// <summary>Logs the account in through LoginManager and waits for the lobby.</summary>
    public void LogIn(string name, string password = "pw")
    {
        Server.AddAccount(name, password);
        LoginManager.GetInstance().SendLoginReq(name, password);
        Assert.True(Frames.Until(() => LoginManager.GetInstance().GetGameListBody() != null));
        LoginManager.GetInstance().GoToLobby();
        Assert.True(Frames.Until(() => SceneManager.GetActiveScene().name == "Lobby"));
    }

    public static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// A page component whose serialized fields are given stand-in UI objects: the named ones take
    /// the values passed, every other one a new object of its type (arrays four of them; a field of
    /// one of the game's own components gets that component, filled the same way one level down).
    /// A frame runs, so the page has started.
    /// </summary>
    public static T Page<T>(params object[] fields) where T : MonoBehaviour
    {
        return (T)Page(typeof(T).Name, fields);
    }

    /// <summary>The same for a component that the game's code keeps internal.</summary>
    public static Component Page(string type, params object[] fields)
    {
        Component page = Fill(typeof(Boot).Assembly.GetType(type), type, 0, fields);
        Frames.Run(1);
        return page;
    }

    static Component Fill(Type type, string name, int depth, object[] fields)
    {
        GameObject go = Child(name);
        go.SetActive(false);
        Component page = (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
        for (int i = 0; i < fields.Length; i += 2)
        {
            Field(type, (string)fields[i]).SetValue(page, fields[i + 1]);
        }
        for (Type t = type; t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Array.IndexOf(fields, f.Name) < 0 && f.GetValue(page) == null)
                {
                    f.SetValue(page, Make(f.FieldType, f.Name, depth));
                }
            }
        }
        go.SetActive(true);
        return page;
    }

    /// <summary>A new object under a holder of its own, as a prefab's parts have parents.</summary>
    static GameObject Child(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(new GameObject(name + "Holder").transform);
        return go;
    }

    static object Make(Type type, string name, int depth)
    {
        if (type.IsArray && Make(type.GetElementType(), name, depth) != null)
        {
            Array array = Array.CreateInstance(type.GetElementType(), 4);
            for (int i = 0; i < 4; i++) array.SetValue(Make(type.GetElementType(), name + i, depth), i);
            return array;
        }
        if (type == typeof(GameObject)) return Child(name);
        if (type == typeof(Transform)) return Child(name).transform;
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
        if (type.Assembly == typeof(GameObject).Assembly)
        {
            // A UI button or toggle is drawn by an Image on its object, as Unity's own are.
            Component c = Fill(type, name, depth, new object[0]);
            if (c is Selectable && c.GetComponent<Image>() == null) c.gameObject.AddComponent<Image>();
            return c;
        }
        return depth == 0 ? Fill(type, name, depth + 1, new object[0]) : null;
    }

    /// <summary>
    /// Stand-in tab buttons named by their index under one bar, each with the children the pages
    /// look for ("Image" and "Text" unless named), every child holding a Text.
    /// </summary>
    public static T[] Tabs<T>(int count, params string[] children) where T : Component
    {
        T[] tabs = new T[count];
        Transform bar = Add<Image>("Bar").transform;
        for (int i = 0; i < count; i++)
        {
            tabs[i] = typeof(T) == typeof(Transform) ? (T)(Component)Add<Button>(i.ToString()).transform : Add<T>(i.ToString());
            tabs[i].transform.SetParent(bar);
            foreach (string child in children.Length > 0 ? children : new[] { "Image", "Text" })
            {
                Add<Text>(child).transform.SetParent(tabs[i].transform);
            }
        }
        return tabs;
    }

    /// <summary>A message box on top of the screen stack; its OK and Cancel buttons hold localized labels.</summary>
    public static UIMessageBoxPage Box()
    {
        Button[] labelled = new Button[2];
        for (int i = 0; i < 2; i++)
        {
            labelled[i] = Add<Button>();
            Add<Text>("Label").gameObject.AddComponent<UGUILocText>().transform.SetParent(labelled[i].transform);
        }
        return OnStack(UGUITools.S_MESSAGEBOX, Page<UIMessageBoxPage>("mOkButton", labelled[0], "mCancelButton", labelled[1]));
    }

    /// <summary>A page on top of the screen stack under a prefab's path, where UGUITools.Push of that path finds it.</summary>
    public static T OnStack<T>(string path, T page) where T : Component
    {
        page.gameObject.name = path;
        ((List<GameObject>)typeof(UGUITools).GetField("mUIStack", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Add(page.gameObject);
        return page;
    }

    public static object Get(object target, string field)
    {
        return Field(target.GetType(), field).GetValue(target);
    }

    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    static FieldInfo Field(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f;
        }
        throw new ArgumentException(name);
    }

    /// <summary>The messages of one command that reached the server.</summary>
    public JObject[] Sent(int cmd)
    {
        return Server.Received.Select(JObject.Parse).Where(m => (int)m["cmd"] == cmd).ToArray();
    }

    /// <summary>Waits for the next message of a command, counted from now.</summary>
    public JObject Await(int cmd, Action send)
    {
        int before = Sent(cmd).Length;
        send();
        Assert.True(Frames.Until(() => Sent(cmd).Length > before));
        return Sent(cmd)[before];
    }

    /// <summary>The argument of the next event of the key, raised while the frames run.</summary>
    public static object Event(GlobalEventDef key, Action start)
    {
        object got = null;
        bool raised = false;
        EventNotify handler = (id, args) => { got = args; raised = true; };
        GlobalEventNotify.GetInstance().SubscribeEvent(key, handler);
        start();
        Assert.True(Frames.Until(() => raised));
        GlobalEventNotify.GetInstance().UnSubscribeEvent(key, handler);
        return got;
    }
}
