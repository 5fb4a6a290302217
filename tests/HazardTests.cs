/*
 * Checks the hazard scripts by building small scenes and reading back what each script did. Each
 * test makes objects with the shared Box and Body helpers and attaches one script. It then
 * advances the simulated clock with Frames or Host.Frame and checks positions, physics flags and
 * destroyed objects. Random draws are reproduced by reseeding, so the trap test can predict the
 * choice the script makes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HazardTests : Scene
{
    /// <summary>
    /// A trigger box with gravity off, so it stays where it is placed but still reports contact
    /// with the player's kinematic body.
    /// </summary>
    static GameObject Barrel(float x, float y)
    {
        var barrel = Box("bochka", x, y, 0, trigger: true);
        barrel.AddComponent<Rigidbody>().useGravity = false;
        return barrel;
    }

    [Fact]
    public void BarrelExplodesAndDestroysThePlayer()
    {
        var player = Body("Igrok", 0, 0);
        var barrel = Barrel(0.5f, 0.2f);
        var boom = new GameObject("vzriv").AddComponent<ParticleSystem>();
        barrel.AddComponent<bochkaScript>().vzriv = boom;
        // The two frames give the trigger contact time to be detected and handled. After that the
        // barrel should be at zero scale and kinematic, the particle system should be moved to the
        // barrel's x of 0.5 and playing, and the player should be destroyed.
        Frames(2);
        Assert.Equal(0, barrel.transform.localScale.magnitude);
        Assert.True(barrel.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0.5f, boom.transform.position.x);
        Assert.True(boom.isPlaying);
        Assert.True(player == null);
    }

    /// <summary>
    /// This is the same contact with vzriv left unset, and the player must still be destroyed.
    /// </summary>
    [Fact]
    public void ABarrelWithNoExplosionStillDestroysThePlayer()
    {
        var player = Body("Igrok", 0, 0);
        Barrel(0.5f, 0.2f).AddComponent<bochkaScript>();
        Frames(2);
        Assert.True(player == null);
    }

    [Fact]
    public void BarrelTrap()
    {
        var kept = 0;
        for (int seed = 0; seed < 6; seed++)
        {
            Host.Reset();
            Random.InitState(seed);
            // The test draws Random.Range(1, 10) once to predict the script, then reseeds so the
            // script's first draw gives the same value. A draw of 3 means the trap removes itself,
            // and a draw of 7 keeps it.
            bool removed = Random.Range(1, 10) < 5;
            Random.InitState(seed);
            var barrel = Barrel(0, 5);
            barrel.GetComponent<Rigidbody>().isKinematic = true;
            var trap = Box("lovushka", 0, 0, 0, trigger: true);
            trap.AddComponent<lovushkaBochkaScript>().bochka = barrel;
            Frames(2);
            Assert.Equal(removed, trap == null);
            // A kept trap stays armed: a player body touching it must release the barrel, with
            // gravity on and kinematic off.
            if (removed) continue;
            kept++;
            Body("Igrok", 0.5f, 0);
            Frames(2);
            Assert.True(barrel.GetComponent<Rigidbody>().useGravity);
            Assert.False(barrel.GetComponent<Rigidbody>().isKinematic);
        }
        // Between one and five kept traps over six seeds means both the removed branch and the
        // kept branch ran.
        Assert.InRange(kept, 1, 5);
    }

    [Fact]
    public void BarrelDropper()
    {
        var dropper = new GameObject("bochki");
        dropper.transform.position = new Vector3(0, 10, 0);
        var prefab = Host.Prefab("bochka");
        prefab.tag = "bochka";
        dropper.AddComponent<padaytBochkiScript>().bochkaprefab = prefab;
        // 51 frames of 0.02 s is just over one second and gives exactly one barrel. It should
        // appear 3 above the dropper's y of 10, at z -2, with a random x within 3 of the centre.
        // Another 51 frames gives a second barrel.
        Frames(51);
        var barrels = GameObject.FindGameObjectsWithTag("bochka");
        Assert.Single(barrels);
        Assert.Equal(13, barrels[0].transform.position.y, 3);
        Assert.Equal(-2, barrels[0].transform.position.z, 3);
        Assert.InRange(barrels[0].transform.position.x, -3, 3);
        Frames(51);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("bochka").Length);
    }

    [Fact]
    public void CollapsingPath()
    {
        var stones = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            stones[i] = Box("kamen", i * 2, 0, 10, trigger: true);
            stones[i].AddComponent<Rigidbody>().isKinematic = true;
        }
        var path = Box("put", 0, 0, 0, trigger: true);
        path.AddComponent<obrusheniePlatformScript>().kamni = stones;
        Body("Igrok", 0.5f, 0);
        // After 17 frames the first stone falls as a solid body while the second is still held.
        // The second falls within 15 more frames, so the stones go in order. The path itself is
        // gone by frame 322.
        Frames(17);
        Assert.True(stones[0].GetComponent<Rigidbody>().useGravity);
        Assert.False(stones[0].GetComponent<Rigidbody>().isKinematic);
        Assert.False(stones[0].GetComponent<BoxCollider>().isTrigger);
        Assert.True(stones[1].GetComponent<Rigidbody>().isKinematic);
        Frames(15);
        Assert.False(stones[1].GetComponent<Rigidbody>().isKinematic);
        Frames(290);
        Assert.True(path == null);
    }

    [Fact]
    public void RisingFire()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(5, 0, -10);
        var player = new GameObject("Igrok");
        player.transform.position = new Vector3(0, 30, 0);
        var fire = new GameObject("ogon").AddComponent<dvigenieogny>();
        fire.igrok = player;
        // One frame puts the fire at the camera's x of 5 and 0.022 up.
        Host.Frame();
        Assert.Equal(5, fire.transform.position.x);
        Assert.Equal(0.022f, fire.transform.position.y, 4);
        // With the player destroyed, the fire keeps rising 0.022 per frame, so after two more
        // frames it is at 0.066.
        Object.Destroy(player);
        Host.Frame();
        Host.Frame();
        Assert.Equal(0.066f, fire.transform.position.y, 4);
    }

    [Fact]
    public void LavaSparesTheTowerCornersAndFire()
    {
        var lava = Box("lava", 0, 0, 0, new Vector3(10, 1, 10), true);
        lava.AddComponent<Rigidbody>().isKinematic = true;
        lava.AddComponent<unichtogenieVLave>();
        var stone = Box("kamen", 0, 0);
        // The plain stone is destroyed. Objects named bashnyKub or ogon survive, and so does
        // ugol1, which is spared by its tag ugol.
        var kept = new[] { Box("bashnyKub", 1, 0), Box("ugol1", 2, 0, tag: "ugol"), Box("ogon", 3, 0) };
        Frames(2);
        Assert.True(stone == null);
        Assert.All(kept, g => Assert.True(g != null));
    }

    [Fact]
    public void Meters()
    {
        var player = new GameObject("Igrok");
        player.transform.position = new Vector3(0, 50, 0);
        var lava = new GameObject("lava");
        lava.transform.position = new Vector3(0, 10, 0);
        var icon = new GameObject("icon");
        icon.AddComponent<Animator>();
        var meter = new GameObject("visotomer").AddComponent<scriptpvisotomer>();
        meter.igrok = player;
        meter.lava = lava;
        meter.iconMishi = icon;
        meter.polosaLavi = new GameObject("polosa");
        meter.raznicaIgroka = 1;
        meter.raznicaLavi = 2;
        meter.minimalnoeRastoynie = 3;
        var height = new GameObject("text").AddComponent<visotapodemascript>();
        height.textVisota = height.gameObject.AddComponent<Text>();
        height.igrokNaScene = player;
        // At y 12.4 the label reads Height 12, so the fraction is dropped.
        player.transform.position = new Vector3(0, 12.4f, 0);
        Host.Frame();
        Assert.Equal("Height 12", height.textVisota.text);
        // With the player 40 above the lava, the icon sits at local y 4, the lava bar at -1, and
        // the animator is in state iconspocoistvie.
        player.transform.position = new Vector3(0, 50, 0);
        Host.Frame();
        Assert.Equal(4, icon.transform.localPosition.y, 4);
        Assert.Equal(-1, meter.polosaLavi.transform.localPosition.y, 4);
        Assert.Equal("iconspocoistvie", Anim(icon).state);
        // A gap of 10 between lava and player switches the state to iconPribligenieLavi.
        lava.transform.position = new Vector3(0, 40, 0);
        Host.Frame();
        Assert.Equal("iconPribligenieLavi", Anim(icon).state);
    }

    [Fact]
    public void DestroyEffectGoesOnZXOrC()
    {
        foreach (var key in new[] { KeyCode.Z, KeyCode.X, KeyCode.C })
        {
            var effect = new GameObject("effekt").AddComponent<DestroyEffect>();
            // The frame before the press lets the effect start. The frame after the press must
            // destroy it, for each of Z, X and C.
            Host.Frame();
            Host.Press(key);
            Host.Frame();
            Host.Release(key);
            Assert.True(effect.gameObject == null);
        }
    }
}
