/*
 * Drives combat through frames of the test host and checks the results by animator state,
 * ParticleSystem.isPlaying and objects that compare equal to null once removed. Helpers build
 * three hearts, each carrying an Animator and minusgiznserdca. They also build an enemy box with
 * an Animator and a lyguhscript holding those hearts, and the player's mobilUpravlenie with a
 * joystick and one shot prefab for both fireball and arrow. Tests cover pickup, melee, weapon
 * hits, hammer dust, fireball, arrow, enemy facing and attack, and hearts lost to spikes.
 */
using UnityEngine;
using Xunit;

public class CombatTests : Scene
{
    static GameObject[] Hearts()
    {
        var hearts = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            hearts[i] = new GameObject("serdce");
            hearts[i].AddComponent<Animator>();
            hearts[i].AddComponent<minusgiznserdca>();
        }
        return hearts;
    }

    static lyguhscript Enemy(float x, float z, GameObject[] hearts)
    {
        var enemy = Box("lyguh", x, 1.3f, z);
        enemy.AddComponent<Animator>();
        return Add<lyguhscript>(enemy, l => l.gizn = hearts);
    }

    /// <summary>
    /// Gives the player a trigger BoxCollider, which the sword swing is expected to turn off, and a
    /// mobilUpravlenie whose fireball and arrow prefabs are both the given shot, or null.
    /// </summary>
    static mobilUpravlenie Armed(upravlenieIgrokom p, GameObject shot = null)
    {
        p.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return Add<mobilUpravlenie>(p.gameObject, m =>
        {
            m.variableJoystick = Stick<VariableJoystick>();
            m.ogneniiSharPrefab = m.strelaPrefab = shot;
        });
    }

    /// <summary>
    /// The shot is a kinematic Rigidbody with a trigger BoxCollider; T is the flight script it
    /// carries.
    /// </summary>
    static GameObject Shot<T>() where T : Component
    {
        var shot = Host.Prefab("shot");
        shot.AddComponent<BoxCollider>().isTrigger = true;
        shot.AddComponent<Rigidbody>().isKinematic = true;
        shot.AddComponent<T>();
        return shot;
    }

    /// <summary>
    /// Sword and hammer are trigger boxes beside the player; within three frames both flags are set
    /// and both pickups are removed.
    /// </summary>
    [Fact]
    public void PickUp()
    {
        var p = Player();
        var m = Armed(p);
        var sword = Box("mech", 0, 1, -2.3f, trigger: true);
        var hammer = Box("molot", 0, 2, -2.3f, trigger: true);
        sword.AddComponent<podbororugiy>();
        hammer.AddComponent<podbororugiy>();
        Frames(3);
        Assert.True(m.imeetsyMech && m.imeetsyMolot);
        Assert.True(sword == null && hammer == null);
    }

    /// <summary>
    /// With no weapon the call plays nothing and leaves the collider on. With the sword it plays
    /// dvoinoiUdarMechem and turns the player's collider off. With both weapons the hammer's
    /// udarMolotom wins.
    /// </summary>
    [Fact]
    public void MeleeNeedsAWeapon()
    {
        var p = Player();
        var m = Armed(p);
        Frames(2);
        m.udarOrugiemPresed();
        Assert.Null(Anim(p).state);
        Assert.True(p.GetComponent<BoxCollider>().enabled);
        m.imeetsyMech = true;
        m.udarOrugiemPresed();
        Assert.Equal("dvoinoiUdarMechem", Anim(p).state);
        Assert.False(p.GetComponent<BoxCollider>().enabled);
        m.imeetsyMolot = true;
        m.udarOrugiemPresed();
        Assert.Equal("udarMolotom", Anim(p).state);
    }

    /// <summary>
    /// The enemy script is disabled so only the weapon acts. Overlapping the enemy, the sword puts
    /// it in uronLyguh, plays the sparks and breaks the first heart only, and the spikes box is
    /// removed. UdarMecha plays the newly swapped effect, so mechefect is read at each call.
    /// </summary>
    [Fact]
    public void WeaponHits()
    {
        var hearts = Hearts();
        var enemy = Enemy(0, 0, hearts);
        enemy.enabled = false;
        var spikes = Box("koluchki", 0, 2.3f);
        var effect = new GameObject("iskri").AddComponent<ParticleSystem>();
        var weapon = Box("mech", 0, 1.3f, 0, trigger: true);
        weapon.AddComponent<Rigidbody>().isKinematic = true;
        var sword = Add<scriptOrugiy>(weapon, s => s.mechefect = effect);
        Frames(2);
        Assert.Equal("uronLyguh", Anim(enemy).state);
        Assert.True(effect.isPlaying);
        Assert.Equal("razrushenieSerdca", Anim(hearts[0]).state);
        Assert.Null(Anim(hearts[1]).state);
        Assert.True(spikes == null);
        sword.mechefect = new GameObject("iskri2").AddComponent<ParticleSystem>();
        sword.UdarMecha();
        Assert.True(sword.mechefect.isPlaying);
    }

    /// <summary>
    /// Started at y 5, the player is in the air on the first call and the dust does not play; 60
    /// frames later the same call plays it.
    /// </summary>
    [Fact]
    public void TheHammerEffectWaitsForTheGround()
    {
        var p = Player(y: 5);
        var effect = new GameObject("pyl").AddComponent<ParticleSystem>();
        var hammer = Add<zapuskefectMolota>(p.gameObject, z => z.molotefect = effect);
        Host.Frame();
        hammer.UdarMolota();
        Assert.False(effect.isPlaying);
        Frames(60);
        hammer.UdarMolota();
        Assert.True(effect.isPlaying);
    }

    /// <summary>
    /// A throw while facing -1 moves its ball to x -0.2 after one frame and leaves the spikes
    /// unlit. A throw facing 1 reaches the spikes at x 3 and lights them within 20 frames. After
    /// 140 more frames the first ball, the one Find returned, and the spikes are both removed.
    /// </summary>
    [Fact]
    public void Fireball()
    {
        var p = Player();
        var m = Armed(p, Shot<ogneniiSharScript>());
        var spikes = Box("koluchki", 3, 1.3f, -2.3f);
        var fire = new GameObject("ogon koluchek").AddComponent<ParticleSystem>();
        Add<zapuskOgny>(spikes, z => z.ogon = fire);
        Frames(3);
        p.kudasmotrit = -1;
        m.kidaetOgneniishar();
        var ball = GameObject.Find("ogon");
        Host.Frame();
        Assert.Equal(-0.2f, ball.transform.position.x, 3);
        Assert.False(fire.isPlaying);
        p.kudasmotrit = 1;
        m.kidaetOgneniishar();
        Frames(20);
        Assert.True(fire.isPlaying);
        Frames(140);
        Assert.True(ball == null && spikes == null);
    }

    /// <summary>
    /// An arrow shot toward the enemy, placed 0.5 deeper, hurts it and breaks its first heart
    /// within 12 frames, and is gone by then.
    /// </summary>
    [Fact]
    public void Arrow()
    {
        var p = Player();
        var m = Armed(p, Shot<strelaScript>());
        var hearts = Hearts();
        var enemy = Enemy(0, 0.5f, hearts);
        Frames(3);
        p.kudasmotrit = 1;
        m.strelyetIzLuka();
        var arrow = GameObject.Find("shot(Clone)");
        Frames(12);
        Assert.Equal("uronLyguh", Anim(enemy).state);
        Assert.Equal("razrushenieSerdca", Anim(hearts[0]).state);
        Assert.True(arrow == null);
    }

    /// <summary>
    /// An arrow that meets nothing is still there 245 frames after the shot and gone 10 frames
    /// later, so its five-second life ends between those frames.
    /// </summary>
    [Fact]
    public void AnArrowThatHitsNothingLivesFiveSeconds()
    {
        var p = Player();
        var m = Armed(p, Shot<strelaScript>());
        Frames(3);
        p.kudasmotrit = 1;
        m.strelyetIzLuka();
        var arrow = GameObject.Find("shot(Clone)");
        Frames(245);
        Assert.NotNull(arrow);
        Frames(10);
        Assert.True(arrow == null);
    }

    /// <summary>
    /// The player is a bare object named Igrok at the origin, and the enemy has no hearts. At
    /// distance 6 the enemy turns to face -x and plays lyguhStoit, but does not replay it over a
    /// state set afterwards. With the player moved to x 9, 3 away on the other side, it turns to +x
    /// and plays lyguhUdarKopiem.
    /// </summary>
    [Fact]
    public void EnemyFacesAndAttacksThePlayer()
    {
        var player = new GameObject("Igrok");
        var enemy = Enemy(6, 0, null);
        enemy.transform.position = new Vector3(6, 0, 0);
        Frames(12);
        Assert.Equal(-1, enemy.transform.right.x, 3);
        Assert.Equal("lyguhStoit", Anim(enemy).state);
        Anim(enemy).Play("other");
        Frames(12);
        Assert.Equal("other", Anim(enemy).state);
        player.transform.position = new Vector3(9, 0, 0);
        Frames(12);
        Assert.Equal("lyguhUdarKopiem", Anim(enemy).state);
        Assert.Equal(1, enemy.transform.right.x, 3);
    }

    /// <summary>
    /// Spikes touching the player break the first heart only, and minusGizn then removes that
    /// heart. Moving the spikes away and back makes a fresh contact, which breaks the second heart,
    /// so the hits walk down the array.
    /// </summary>
    [Fact]
    public void EachSpikeHitTakesTheNextHeart()
    {
        var hearts = Hearts();
        var player = Body("Igrok", 0, 0);
        Add<giznscript>(player, g => g.gizn = hearts);
        var spikes = Box("koluchki", 0.5f, 0, 0, trigger: true);
        Frames(2);
        Assert.Equal("razrushenieSerdca", Anim(hearts[0]).state);
        Assert.Null(Anim(hearts[1]).state);
        hearts[0].GetComponent<minusgiznserdca>().minusGizn();
        spikes.transform.position = new Vector3(5, 0, 0);
        Frames(2);
        Assert.True(hearts[0] == null);
        spikes.transform.position = new Vector3(0.5f, 0, 0);
        Frames(2);
        Assert.Equal("razrushenieSerdca", Anim(hearts[1]).state);
    }
}
