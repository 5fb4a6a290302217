// The scene helper the tests share: objects named, tagged and joined as a scene joins them.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
    protected Scene()
    {
        Host.Reset();
        UnityEngine.Random.InitState(1);
    }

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

    protected static GameObject Tower(bool comp = true)
    {
        var tower = Box("bashnyKub", 0, 5, 0, new Vector3(12, 12, 12), true);
        tower.AddComponent<perekluchiPlatform>().comp = comp;
        return tower;
    }

    /// <summary>The floor (top at y 0) and the player "Igrok" standing on it with the keyboard script.</summary>
    protected static upravlenieIgrokom Player(GameObject tower = null, float x = 0)
    {
        tower = tower ?? Tower();
        Box("pol", 0, -0.5f, -2.3f, new Vector3(40, 1, 4));
        var p = new GameObject("Igrok");
        p.transform.position = new Vector3(x, 1.01f, -2.3f);
        p.AddComponent<CharacterController>();
        p.AddComponent<Rigidbody>();
        p.AddComponent<Animator>();
        return Add<upravlenieIgrokom>(p, u =>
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
}
