// The start: the host's part. It builds one small level from the scripts of src/, holds keys for a
// few seconds of frames and prints what the player and the tower do.
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Creates a named object at a world position carrying one box collider of the given size, set
    /// as a trigger when asked.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Vector3 size, bool trigger = false)
    {
        var g = new GameObject(name);
        g.transform.position = position;
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return g;
    }

    static void Main()
    {
        // The tower box is 12 units wide and centred 5 up, so it spans y from -1 to 11 and x and z
        // from -6 to 6.
        var tower = Make("bashnyKub", new Vector3(0, 5, 0), new Vector3(12, 12, 12), true);
        tower.AddComponent<perekluchiPlatform>().comp = true;
        tower.AddComponent<UpravlenieBashney>();
        // The floor's top face lies at y = 0 (centre -0.5, half height 0.5), on the same z as the
        // player.
        Make("pol", new Vector3(0, -0.5f, -2.3f), new Vector3(20, 1, 4));
        Make("ugolPovorota", new Vector3(3, 1, -2.3f), new Vector3(1, 2, 1), true);

        var player = new GameObject("Igrok");
        // While the player is inactive, AddComponent wakes nothing, so its references can be
        // filled first and SetActive(true) then runs each behaviour's Awake with every field
        // already set.
        player.SetActive(false);
        player.transform.position = new Vector3(0, 1.2f, -2.3f);
        player.AddComponent<CharacterController>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        var controls = player.AddComponent<upravlenieIgrokom>();
        controls.bashny = tower;
        controls.prigokButton = new GameObject("prigokButton");
        controls.prigokButton.AddComponent<proverkaNagatiy>();
        controls.VzaimodeistvieButton = new GameObject("VzaimodeistvieButton");
        controls.VzaimodeistvieButton.AddComponent<proverkaNagatiyLestnica>();
        controls.iconBashny = new GameObject("iconBashny");
        controls.iconBashny.AddComponent<MeshRenderer>();
        player.SetActive(true);

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<kamera>();
        follow.povodok = player;
        follow.smechenY = 1;
        follow.smechenZ = -10;
        follow.skorost = 5;

        var fire = new GameObject("ogon");
        fire.transform.position = new Vector3(0, -10, 0);
        fire.AddComponent<dvigenieogny>().igrok = player;

        var meter = new GameObject("visota");
        var height = meter.AddComponent<visotapodemascript>();
        height.textVisota = meter.AddComponent<Text>();
        height.igrokNaScene = player;

        // 201 frames of 0.02 s give about 4 seconds; a key pressed at frame n and released at
        // frame m is held during frames n to m - 1, so D covers 1 to 37 and Space 25 to 29.
        for (int frame = 0; frame <= 200; frame++)
        {
            if (frame == 1) Host.Press(KeyCode.D);
            if (frame == 25) Host.Press(KeyCode.Space);
            if (frame == 30) Host.Release(KeyCode.Space);
            if (frame == 38) Host.Release(KeyCode.D);
            // Q is held, and reads as just pressed, only during frame 100.
            if (frame == 100) Host.Press(KeyCode.Q);
            if (frame == 101) Host.Release(KeyCode.Q);
            Host.Frame();
            // Prints every tenth frame, 21 lines in all; Time.time is read after that frame has
            // run, so the first line shows t=0.02s.
            if (frame % 10 == 0)
                System.Console.WriteLine($"t={Time.time:F2}s  {height.textVisota.text}  player {player.transform.position}  tower {tower.transform.eulerAngles.y:F1} degrees");
        }
    }
}
