/*
 * Tests build small scenes through the base class helpers, advance frames, and then check
 * positions, scales, colliders, colours and whether objects survive. Where a component draws from
 * Unity's Random, the test reseeds it, draws the same value to predict the branch, and reseeds
 * again so the component sees that same sequence.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Scene
{
    [Fact]
    public void TheNextLevelIsMadeOnce()
    {
        var edge = Box("granica", 0, 5, 0, trigger: true);
        edge.AddComponent<sozdanieNovogoUrovnyBashen>().bashnyPrefab = Prefab("bashnyP");
        var player = Body("Igrok", 0.5f, 5);
        // The player enters the edge, leaves it at x 9, and enters again, so a second trigger must
        // not build a second level.
        Frames(2);
        player.transform.position = new Vector3(9, 0, 0);
        Frames(2);
        player.transform.position = new Vector3(0.5f, 5, 0);
        Frames(2);
        // Single throws unless exactly one copy exists, and that copy must sit at y 115.
        Assert.Equal(115, Copies("bashnyP").Single().transform.position.y);
    }

    [Fact]
    public void Spikes()
    {
        // Twelve seeds are meant to reach both the kept branch and the removed branch of the
        // spikes.
        for (int seed = 0; seed < 12; seed++)
        {
            Random.InitState(seed);
            bool kept = Random.Range(0.1f, 0.9f) > 0.6f;
            // Reseeding makes the component's first draw equal the predicted one against the 0.6
            // threshold.
            Random.InitState(seed);
            var spikes = Obj("koluchki").AddComponent<scriptkoluchka>();
            Host.Frame();
            // A destroyed Unity component compares equal to null, so this checks whether the
            // spikes survived.
            Assert.Equal(kept, spikes != null);
            if (kept) Assert.InRange(spikes.transform.localScale.y, 1.5f, 2.5f);
        }
    }

    [Fact]
    public void Jar()
    {
        int seed = 0;
        // Finds the first seed whose first draw is at least 0.5, which is later used for a jar
        // that stays.
        for (; ; seed++)
        {
            Random.InitState(seed);
            if (Random.Range(0.1f, 0.9f) >= 0.5f) break;
        }
        Random.InitState(seed + 1);
        bool gone = Random.Range(0.1f, 0.9f) < 0.5f;
        Random.InitState(seed + 1);
        var removed = Obj("kuvshin").AddComponent<zadelkuvshin>();
        Host.Frame();
        Assert.Equal(gone, removed == null);
        // The surviving jar is reseeded with the found seed.
        Random.InitState(seed);
        var jar = Box("kuvshin", 0, 0, 0, trigger: true);
        jar.AddComponent<zadelkuvshin>();
        Host.Frame();
        var player = Body("Igrok", 0.5f, 0);
        player.AddComponent<Animator>().SetBool("brosokvpered", true);
        Frames(2);
        // Two frames after the player arrives with the brosokvpered flag set, the collider height
        // is 0.04.
        Assert.Equal(0.04f, jar.GetComponent<BoxCollider>().size.y);
        Frames(14);
        Assert.NotEqual(0, jar.transform.localEulerAngles.y);
        Assert.Equal(0.012f, jar.GetComponent<BoxCollider>().size.y);
        // After 600 more frames the rotation is back at zero.
        Frames(600);
        Assert.Equal(0, jar.transform.localEulerAngles.y);
    }

    [Fact]
    public void Moss()
    {
        var moss = Obj("moh", 0, 0, 1);
        moss.AddComponent<MeshRenderer>();
        moss.AddComponent<cvetMhaScript>();
        Host.Frame();
        Assert.InRange(moss.GetComponent<Renderer>().material.color.g, 0.9f, 1);
        // The moss must move back in z by 0.0001 to 0.0014.
        Assert.InRange(moss.transform.position.z, 1 - 0.0014f, 1 - 0.0001f);
    }

    [Fact]
    public void FloatingRocks()
    {
        var far = Obj("skala", 0, 0, 6).AddComponent<scriptvozdushnieSkali>();
        var rock = Obj("skala").AddComponent<scriptvozdushnieSkali>();
        Host.Frame();
        // The rock at z 6 is removed, while the rock at z 0 is shifted to z -0.002.
        Assert.True(far == null);
        Assert.Equal(-0.002f, rock.transform.position.z, 5);
        int turns = 0;
        // Counts changes in skorost until 8.1 seconds of game time have passed, expecting one or
        // two.
        for (float last = rock.skorost; Time.time < 8.1f; last = rock.skorost)
        {
            Host.Frame();
            if (rock.skorost != last) turns++;
        }
        Assert.InRange(turns, 1, 2);
    }

    [Fact]
    public void PositionMarkers()
    {
        var marker = Box("metka", 0, 0, 0, trigger: true);
        marker.AddComponent<Rigidbody>().isKinematic = true;
        marker.AddComponent<kasaniePlatformTochkaPosicionirovanie>();
        Box("platforma", 5, 0);
        Frames(2);
        Assert.True(marker != null);
        // The first platform sits apart with no tag, and only this overlapping "prostayPlatform"
        // removes the marker.
        Box("platforma", 0.5f, 0, 0, tag: "prostayPlatform");
        Frames(2);
        Assert.True(marker == null);
    }

    [Fact]
    public void ZLockAndBricks()
    {
        var camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        var lens = camera.AddComponent<Camera>();
        lens.orthographic = true;
        var locked = Obj("z", 0, 0, 2).AddComponent<viravnivanie>();
        var brick = Obj("kirpich", 0, 0, 0, Obj("stena", 0, 0, 5)).AddComponent<odinKirpich>();
        Host.Frame();
        locked.transform.position = new Vector3(1, 1, 5);
        Host.Frame();
        // The lock restores z to 2 after the move to z 5.
        Assert.Equal(2, locked.transform.position.z);
        Assert.Equal(0.13f, brick.transform.localPosition.z);
        lens.orthographic = false;
        Host.Frame();
        // The brick's local z flips sign when the camera stops being orthographic.
        Assert.Equal(-0.13f, brick.transform.localPosition.z);
    }
}
