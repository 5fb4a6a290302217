// The scene helper the tests share: objects named, tagged and joined as a scene joins them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
    protected Scene()
    {
        Host.Reset();
        UnityEngine.Random.InitState(1);
    }

    protected static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        if (parent) g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>A prefab tagged with its own name, so that its copies can be found.</summary>
    protected static GameObject Prefab(string name)
    {
        var g = Host.Prefab(name);
        g.tag = name;
        return g;
    }

    protected static GameObject[] Copies(string name) => GameObject.FindGameObjectsWithTag(name);

    /// <summary>An object with a box collider (size 1 unless given) at the position.</summary>
    protected static GameObject Box(string name, float x, float y, float z = 0, Vector3? size = null, bool trigger = false, string tag = null)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        var box = g.AddComponent<BoxCollider>();
        box.size = size ?? new Vector3(1, 1, 1);
        box.isTrigger = trigger;
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>A box with a kinematic body, so that it touches triggers.</summary>
    protected static GameObject Body(string name, float x, float y)
    {
        var g = Box(name, x, y);
        g.AddComponent<Rigidbody>().isKinematic = true;
        return g;
    }

    /// <summary>Adds a script with its fields set before its Awake, as a scene loads it.</summary>
    protected static T Add<T>(GameObject g, Action<T> fields = null) where T : Component
    {
        bool active = g.activeSelf;
        g.SetActive(false);
        var c = g.AddComponent<T>();
        fields?.Invoke(c);
        g.SetActive(active);
        return c;
    }

    protected static void Frames(int n, float dt = 0.02f)
    {
        for (int i = 0; i < n; i++) Host.Frame(dt);
    }

    protected static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);

    protected static Animator Anim(Component c) => c.GetComponent<Animator>();
    protected static Animator Anim(GameObject g) => g.GetComponent<Animator>();

    protected static GameObject Tower(bool comp = true)
    {
        var tower = Box("bashnyKub", 0, 5, 0, new Vector3(12, 12, 12), true);
        tower.AddComponent<perekluchiPlatform>().comp = comp;
        return tower;
    }

    /// <summary>The floor (top at y 0) and "Igrok" with the controller, body and animator it carries.</summary>
    protected static GameObject Igrok(float x, float y)
    {
        Box("pol", 0, -0.5f, -2.3f, new Vector3(40, 1, 4));
        var p = new GameObject("Igrok");
        p.transform.position = new Vector3(x, y, -2.3f);
        var cc = p.AddComponent<CharacterController>();
        cc.height = 2.8f;
        cc.center = new Vector3(0, 0.08f, 0);
        p.AddComponent<Rigidbody>();
        p.AddComponent<Animator>();
        return p;
    }

    /// <summary>The player with the keyboard script, standing on the floor unless y is given.</summary>
    protected static upravlenieIgrokom Player(GameObject tower = null, float x = 0, float y = 1.33f)
    {
        tower = tower ?? Tower();
        return Add<upravlenieIgrokom>(Igrok(x, y), u =>
        {
            u.bashny = tower;
            u.prigokButton = new GameObject("prigokButton");
            u.prigokButton.AddComponent<proverkaNagatiy>();
            u.VzaimodeistvieButton = new GameObject("VzaimodeistvieButton");
            u.VzaimodeistvieButton.AddComponent<proverkaNagatiyLestnica>();
            u.iconBashny = new GameObject("iconBashny");
            u.iconBashny.AddComponent<MeshRenderer>();
        });
    }

    protected static upravlenieIgrokVMiniIgre MiniPlayer(GameObject tower = null, float x = 0) =>
        Add<upravlenieIgrokVMiniIgre>(Igrok(x, 1.33f), u => u.bashny = tower ?? Tower());

    /// <summary>A stick whose base, 200 across, sits at the screen's origin.</summary>
    protected static T Stick<T>() where T : Joystick
    {
        var g = new GameObject("stick");
        g.AddComponent<RectTransform>();
        var background = new GameObject("background").AddComponent<RectTransform>();
        background.sizeDelta = new Vector2(200, 200);
        background.SetParent(g.transform);
        var stick = g.AddComponent<T>();
        stick.background = background;
        return stick;
    }

    protected static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
}
