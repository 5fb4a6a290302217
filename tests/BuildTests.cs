/*
 * Checks the level-building scripts by running frames of the test host and counting the copies
 * they leave: corner platforms, ladders, bushes, houses and the wire between them, turn platforms,
 * spiral stairs, and ladders that add rungs, side platforms and the next ladder. Where a build
 * script draws from UnityEngine.Random, the test first seeds the generator, makes the same draws
 * itself and then seeds it again. The script then meets the same sequence, so the expected branch
 * can be predicted. Loops over seeds also assert that each branch was taken at least once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : Scene
{
    static GameObject[] Cells(int n)
    {
        return Enumerable.Range(0, n).Select(i => Obj("cell", i, 1)).ToArray();
    }

    /// <summary>
    /// Seeds, draws one value in min..max and seeds again, so the next draw by the code under test
    /// starts the same sequence and returns this value; Roll(seed, 0, 0) is used only for its
    /// reseeding.
    /// </summary>
    static float Roll(int seed, float min, float max)
    {
        Random.InitState(seed);
        float roll = Random.Range(min, max);
        Random.InitState(seed);
        return roll;
    }

    /// <summary>
    /// Builds a sozdanielesnicnaplatforme under a tower of the given name, with two ugol-tagged
    /// boxes at x 3 and -5 for it to find, 14 cells for ladders and platforms and 17 for plants,
    /// and named prefabs so Copies can count what it makes. All four plant slots share one prefab,
    /// so every plant counts as kust. The ladder prefab gets a BoxCollider because the test reads
    /// its size.
    /// </summary>
    static sozdanielesnicnaplatforme Platform(string tower, bool dom, bool dom2)
    {
        Box("ugolR", 3, 0, 0, tag: "ugol");
        Box("ugolL", -5, 0, 0, tag: "ugol");
        var s = Obj("platforma", 0.1f, 0, 0.1f, Obj(tower)).AddComponent<sozdanielesnicnaplatforme>();
        s.cellpostanofkilesnicIplatform = Cells(14);
        s.cellpostanofkidereviev = Cells(17);
        s.lesnicaprefab = Prefab("lestnicaP");
        s.lesnicaprefab.AddComponent<BoxCollider>();
        s.ugolPlatformPrefab = Prefab("ugolP");
        s.ugolPlatformPrefabChetirehStoronii = Prefab("ugol4P");
        s.kustprefab = s.derevoprefab = s.kustprefab2 = s.derevoprefab2 = Prefab("kust");
        s.domPrefab = Host.Prefab("dom");
        s.provodPrefab = Prefab("provod");
        s.provodPrefab.AddComponent<LineRenderer>();
        s.platformRazrusheniyPrefab = Prefab("razrush");
        s.celprisoedineniyDOMA = Obj("cel", 1, 2, 3);
        s.celprisoedineniyDOMA2 = Obj("cel2", 4, 5, 6);
        s.sozdatDom = dom;
        s.sozdatDom2 = dom2;
        return s;
    }

    [Fact]
    public void PlatformRollOf3BuildsALadderUnder3ACornerPlatform()
    {
        int ladders = 0, corners = 0;
        for (int seed = 0; seed < 12; seed++)
        {
            Host.Reset();
            // Mirrors the script's draws. The first, times 100, gives a roll from 1 to 6. The
            // second is skipped. The third, times 1000 and truncated, gives a cell from 1 to 13
            // (0.0045 gives 4). A roll of 3 or more expects a ladder; below that, a corner
            // platform, ugolP under 1.5 and ugol4P otherwise.
            float roll = Roll(seed, 0.01f, 0.06f) * 100;
            Random.Range(0, 1f);
            int cell = (int)(Random.Range(0.001f, 0.013f) * 1000);
            Roll(seed, 0, 0);
            var s = Platform("bashnyKub", false, false);
            var marker = s.cellpostanofkilesnicIplatform[0];
            Host.Frame();
            // After one frame the first ladder cell is gone, and removal of the script goes with
            // exactly one razrush copy.
            Assert.True(marker == null);
            Assert.Equal(s == null, Copies("razrush").Length == 1);
            if (roll >= 3)
            {
                ladders++;
                var ladder = Copies("lestnicaP").Single();
                // Cell i was made at x = i, so the ladder stands on the drawn cell; its collider
                // height must be between 6 and 9.
                Assert.Equal(cell, ladder.transform.position.x, 3);
                Assert.InRange(ladder.GetComponent<BoxCollider>().size.y, 6, 9);
                Assert.Empty(Copies(roll < 1.5f ? "ugolP" : "ugol4P"));
            }
            else
            {
                corners++;
                var corner = Copies(roll < 1.5f ? "ugolP" : "ugol4P").Single();
                // The corner platform takes the x of ugolL, -5, and the single bush goes at x cell
                // + 3.
                Assert.Equal(-5, corner.transform.position.x, 3);
                Assert.Equal(cell + 3, Copies("kust").Single().transform.position.x, 3);
                Assert.Empty(Copies("lestnicaP"));
            }
        }
        // Twelve seeds must reach both branches, or only one of them would be checked.
        Assert.True(ladders > 0 && corners > 0);
    }

    [Fact]
    public void RaysThatMeetNoCornerBuildNoCornerPlatform()
    {
        // The first seed whose roll is under 3 forces the corner branch.
        int seed = Enumerable.Range(0, 100).First(i => Roll(i, 0.01f, 0.06f) * 100 < 3);
        Roll(seed, 0, 0);
        // These walls stand between the platform near x 0.1 and the corner boxes that Platform
        // puts at 3 and -5. Rays from the platform meet a wall first, so no ugolP is built.
        Box("stena", 2, 0, 0);
        Box("stena", -2, 0, 0);
        Platform("drugaya", false, false);
        Host.Frame();
        Assert.Empty(Copies("ugolP"));
    }

    [Fact]
    public void HousesAndWire()
    {
        // A roll from 1.5 up to 3 takes the corner branch; with a tower named drugaya a single
        // ugolP is expected, and both house flags are on.
        int seed = Enumerable.Range(0, 100).First(i => Roll(i, 0.01f, 0.06f) * 100 is >= 1.5f and < 3);
        Roll(seed, 0, 0);
        var s = Platform("drugaya", true, true);
        Host.Frame();
        Assert.Single(Copies("ugolP"));
        // The right house takes y 5 and the left y 2, the heights of celprisoedineniyDOMA2 and
        // celprisoedineniyDOMA. The wire verevka gets ten points, from y 2.2 at the first to x 12
        // at the last.
        Assert.Equal(5, Copies("domprav").Single().transform.position.y, 3);
        Assert.Equal(2, Copies("domlev").Single().transform.position.y, 3);
        var wire = s.verevka;
        Assert.Equal(10, wire.positionCount);
        Assert.Equal(2.2f, wire.GetPosition(0).y, 3);
        Assert.Equal(12, wire.GetPosition(9).x, 3);
    }

    [Fact]
    public void TurnPlatforms()
    {
        int stairs = 0, turns = 0;
        for (int seed = 0; seed < 8; seed++)
        {
            Host.Reset();
            string side = seed % 2 == 0 ? "lestnPravay" : "lestnLevay";
            // Scaled, the draw runs from 1 to 4. A value of 2 or less expects a stair copy, found
            // by its clone name; a higher value expects one turn platform. Even seeds use the
            // right-hand tag lestnPravay and odd seeds the left-hand tag lestnLevay; the builder
            // and the stair prefab carry the same tag.
            float roll = Roll(seed, 0.1f, 0.4f) * 10;
            var tower = Obj("bashny");
            var s = Obj("povorot", 0, 0, 0, tower).AddComponent<sozdanieplatformpovorot>();
            s.tag = side;
            s.cellprisoedineniy = Obj("cel", 2, 0, 0, s.gameObject);
            s.platformalestnicaprefab = Host.Prefab("stair");
            s.platformalestnicaprefab.tag = side;
            s.platformaprefab = Prefab("turn");
            // The copy's own builder is disabled so it builds nothing, and the test reads only the
            // flags set on it.
            s.platformaprefab.AddComponent<sozdanielesnicnaplatforme>().enabled = false;
            Host.Frame();
            var made = roll <= 2 ? GameObject.Find("stair(Clone)") : Copies("turn").Single();
            // Either copy is placed at the z of cellprisoedineniy.
            Assert.Equal(s.cellprisoedineniy.transform.position.z, made.transform.position.z, 3);
            if (roll <= 2)
            {
                stairs++;
                // Stairs turn to 270 degrees on the right and to 90 on the left, and sit at z 0 or
                // 1.62. A turn platform turns to 180 and gets sozdatDom on the right side and
                // sozdatDom2 on the left.
                Assert.Equal(side == "lestnPravay" ? 270 : 90, made.transform.localEulerAngles.y, 2);
                Assert.Equal(side == "lestnPravay" ? 0 : 1.62f, made.transform.position.z, 3);
            }
            else
            {
                turns++;
                Assert.Equal(180, made.transform.localEulerAngles.y, 2);
                var house = made.GetComponent<sozdanielesnicnaplatforme>();
                Assert.Equal(side == "lestnPravay", house.sozdatDom);
                Assert.Equal(side == "lestnLevay", house.sozdatDom2);
            }
        }
        Assert.True(stairs > 0 && turns > 0);
    }

    /// <summary>
    /// Two builders at y 5 and y 150 share a tower, each with spawn points at x 1 and -1 at its own
    /// height. Nothing appears within 14 frames. By frame 16 there is exactly one copy of each
    /// prefab, so only one builder builds, and both builders are gone.
    /// </summary>
    [Fact]
    public void SpiralStairs()
    {
        var tower = Obj("bashny");
        var low = Obj("vintov", 0, 5, 0, tower).AddComponent<sozdanievintovihLesnic>();
        var high = Obj("vintov", 0, 150, 0, tower).AddComponent<sozdanievintovihLesnic>();
        foreach (var s in new[] { low, high })
        {
            s.vintovLesnicaPrefab = Prefab("v1");
            s.vintovLesnicaPrefab2 = Prefab("v2");
            s.tochkaSozdaniy = Obj("t1", 1, s.transform.position.y, 0);
            s.tochkaSozdaniy2 = Obj("t2", -1, s.transform.position.y, 0);
        }
        Frames(14);
        Assert.Empty(Copies("v1"));
        Frames(2);
        var first = Copies("v1").Single();
        var second = Copies("v2").Single();
        Assert.Equal(1, first.transform.position.x, 3);
        // The first copy turns to 270 degrees and the second to 180.
        Assert.Equal(270, first.transform.localEulerAngles.y, 2);
        Assert.Equal(-1, second.transform.position.x, 3);
        Assert.Equal(180, second.transform.localEulerAngles.y, 2);
        Assert.True(low == null && high == null);
    }

    /// <summary>
    /// The prefab carries its own builder, so each copy starts the next. Copies appear at frames
    /// 16, 32 and 48, one every 16 frames, and no more within 100 frames; the highest stands at y
    /// 111.8.
    /// </summary>
    [Fact]
    public void StairPrefabBuildsItsOwnCopiesUntilTheTop()
    {
        var tower = Obj("bashny");
        var prefab = Prefab("v");
        var own = prefab.AddComponent<sozdanievintovihLesnic>();
        own.vintovLesnicaPrefab = prefab;
        own.tochkaSozdaniy = Obj("t", 0, 1000, 0, prefab);
        var first = Obj("vintov", 0, 0, 0, tower).AddComponent<sozdanievintovihLesnic>();
        first.vintovLesnicaPrefab = prefab;
        first.tochkaSozdaniy = Obj("t", 0, 10, 0);
        // Records the frame at which the copy count first rises.
        var built = new System.Collections.Generic.List<int>();
        for (int i = 1; i <= 100; i++)
        {
            Host.Frame();
            if (Copies("v").Length > built.Count) built.Add(i);
        }
        Assert.Equal(new[] { 16, 32, 48 }, built);
        Assert.Equal(111.8f, Copies("v").Max(c => c.transform.position.y), 1);
    }

    /// <summary>
    /// After one frame the 6-high box is renamed lestnica. The z scale of polozprav becomes 360,
    /// and polozlev moves to local (-0.5, 3.6).
    /// </summary>
    [Fact]
    public void LadderBuildsRungsAndTheNextLadder()
    {
        var ladder = Box("lestn", 2, 0, 0, new Vector3(1, 6, 1));
        var s = ladder.AddComponent<sozdanielestnicScript>();
        s.stupen = Prefab("stupen");
        s.polozprav = Obj("prav", 0, 0, 0, ladder);
        s.polozlev = Obj("lev", 0, 0, 0, ladder);
        s.lestnicaPrefab = Prefab("next");
        Host.Frame();
        Assert.Equal("lestnica", ladder.name);
        Assert.Equal(360, s.polozprav.transform.localScale.z, 3);
        Assert.Equal(3.6f, s.polozlev.transform.localPosition.y, 3);
        Assert.Equal(-0.5f, s.polozlev.transform.localPosition.x, 3);
        // Rung heights, sorted: ten rungs from 1.2 in steps of 0.6, so the top one sits at 6.6
        // (1.2 + 9 × 0.6).
        var rungs = Copies("stupen").Select(r => r.transform.localPosition.y).OrderBy(y => y).ToArray();
        Assert.Equal(10, rungs.Length);
        Assert.Equal(1.2f, rungs[0], 3);
        Assert.Equal(0.6f, rungs[1] - rungs[0], 3);
        // The next ladder goes at y 3.6 and z -1.65, with x anywhere from -2.5 to 0.
        var next = Copies("next").Single().transform.position;
        Assert.InRange(next.x, -2.5f, 0);
        Assert.Equal(3.6f, next.y, 3);
        Assert.Equal(-1.65f, next.z, 3);
    }

    /// <summary>
    /// A 7-high ladder at x 0.2 or -0.2 puts one side platform on the marker at that side, x 1 or
    /// -1. The platform sits at y 2 as a child of the tower, and the ladder builds 11 rungs.
    /// </summary>
    [Theory]
    [InlineData(0.2f, 1)]
    [InlineData(-0.2f, -1)]
    public void LadderAddsOneSidePlatform(float x, float side)
    {
        var tower = Obj("bashny");
        var ladder = Box("lestn", x, 0, 1, new Vector3(1, 7, 1));
        ladder.transform.SetParent(tower.transform);
        var s = ladder.AddComponent<uvelichenieLestnic>();
        s.stupen = Prefab("stupen");
        s.polozprav = Obj("prav", 0, 0, 0, ladder);
        s.polozlev = Obj("lev", 0, 0, 0, ladder);
        s.pravaymetka = Obj("pravaymetka", 1, 0, 1);
        s.levaymetka = Obj("levaymetka", -1, 0, 1);
        s.platformPrefab = Prefab("bok");
        Host.Frame();
        Assert.Equal("lestnica", ladder.name);
        var platform = Copies("bok").Single().transform;
        Assert.Equal(side, platform.position.x, 3);
        Assert.Equal(2, platform.position.y, 3);
        Assert.Equal(tower.transform, platform.parent);
        Assert.Equal(11, Copies("stupen").Length);
    }
}
