/*
 * Drives the player controllers through simulated key presses, button events and frames, then
 * reads their public state. The player scripts are upravlenieIgrokom and its mini-game
 * counterpart. The tests cover walking, jumping, crouching, dashing, walls, ledges, ladders,
 * doors, crates and corner markers. Each test builds the floor, tower and player with the shared
 * helpers. It waits a few frames so the controller settles, then presses keys and asserts on
 * velocity, position, controller size and animator flags. Most expected numbers follow from a
 * speed of 4 and frames of 0.02 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Scene
{
    [Fact]
    public void WalkAndJump()
    {
        var p = Player();
        Frames(5);
        Host.Press(KeyCode.D);
        // 25 frames at speed 4 move 4 × 0.02 × 25 = 2 units, and the player ends up facing +x.
        Frames(25);
        Assert.Equal(2, p.transform.position.x, 0.1f);
        Assert.Equal(1, p.transform.right.x, 3);
        Host.Release(KeyCode.D);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Release(KeyCode.Space);
        // The 6.64 jump speed has already lost one frame of gravity, 0.2, when it is read. 80
        // frames later the player is grounded again near the spawn height of 1.33.
        Assert.Equal(6.64f - 0.2f, p.playerVelocity.y, 0.05f);
        Frames(20);
        Assert.True(p.transform.position.y > 3);
        Frames(60);
        Assert.Equal(1.32f, p.transform.position.y, 0.02f);
        Assert.True(p.groundedPlayer);
    }

    [Fact]
    public void JumpButtonAndPrigok()
    {
        var p = Player();
        Frames(5);
        // Pointer down and up on the on-screen button must jump like Space. Calling prigok after
        // landing must jump as well.
        p.prigokButton.GetComponent<proverkaNagatiy>().OnPointerDown(null);
        Host.Frame();
        p.prigokButton.GetComponent<proverkaNagatiy>().OnPointerUp(null);
        Assert.True(p.playerVelocity.y > 6);
        Frames(80);
        p.prigok();
        Assert.True(p.playerVelocity.y > 6);
    }

    [Fact]
    public void Crouch()
    {
        var p = Player();
        var cc = p.GetComponent<CharacterController>();
        Frames(5);
        // Holding S shrinks the controller from 2.8 to 1.8, lowers its centre to -0.4, sets
        // sitdown and halves the speed from 4 to 2. Releasing S restores the height and speed.
        Host.Press(KeyCode.S);
        Frames(2);
        Assert.Equal(1.8f, cc.height);
        Assert.Equal(-0.4f, cc.center.y);
        Assert.True(Anim(p).GetBool("sitdown"));
        Assert.Equal(2, p.playerSpeed);
        Host.Release(KeyCode.S);
        Frames(2);
        Assert.Equal(2.8f, cc.height);
        Assert.Equal(4, p.playerSpeed);
    }

    [Fact]
    public void ACeilingKeepsThePlayerCrouchedAndNoJumpWhileCrouchedOrCarryingACrate()
    {
        var p = Player();
        Frames(5);
        Host.Press(KeyCode.S);
        Frames(2);
        // A roof 1.3 above the crouched player keeps the short height after S is released. While
        // the player is crouched, neither prigok nor Space may give upward speed.
        Box("krisha", 0.2f, p.transform.position.y + 1.3f, -2.3f);
        Host.Release(KeyCode.S);
        Frames(3);
        Assert.Equal(1.8f, p.GetComponent<CharacterController>().height);
        p.prigok();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(p.playerVelocity.y <= 0);
        // A fresh scene checks the second rule: with vzylYshik set, jumping is refused as well.
        Host.Reset();
        p = Player();
        Frames(5);
        p.vzylYshik = true;
        p.prigok();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(p.playerVelocity.y <= 0);
    }

    [Fact]
    public void Dash()
    {
        var p = Player();
        Frames(5);
        Host.Press(KeyCode.D);
        Host.Press(KeyCode.LeftShift);
        // Shift with D for 10 frames covers about 2.4, which is further than the 0.8 of walking.
        // It also sets brosokvpered until konecBroska clears it.
        Frames(10);
        Assert.Equal(2.4f, p.transform.position.x, 0.05f);
        Assert.True(Anim(p).GetBool("brosokvpered"));
        p.konecBroska();
        Assert.False(Anim(p).GetBool("brosokvpered"));
    }

    [Fact]
    public void TheDashStopsAfter21FramesUntilALanding()
    {
        // Starting at y 30 keeps the player airborne. rivok counts dash frames and stops at 21;
        // after that a frame moves only 0.08, the walking step of 4 × 0.02. rivok drops below 21
        // again only after the player lands.
        var p = Player(y: 30);
        Host.Press(KeyCode.D);
        Host.Press(KeyCode.LeftShift);
        Frames(30);
        Assert.Equal(21, p.rivok);
        float x = p.transform.position.x;
        Host.Frame();
        Assert.Equal(0.08f, p.transform.position.x - x, 3);
        Frames(85);
        Assert.True(p.rivok < 21);
    }

    [Fact]
    public void Wall()
    {
        // Falling beside a box tagged stena sets kasaniesteni, slows gravity to -2 and turns the
        // player to face the wall.
        var p = Player(y: 8);
        var wall = Box("stena", 1, 10, -2.3f, new Vector3(1, 20, 4), tag: "stena");
        Frames(10);
        Assert.Equal(wall, p.kasaniesteni);
        Assert.Equal(-2, p.gravityValue);
        Assert.Equal(1, p.transform.right.x, 3);
        // With prigokotstenisdelanvpravo set, Space throws the player away from the wall at about
        // 5.48 left and 5.48 up. The x speed on the next frame is higher, so the push fades.
        p.prigokotstenisdelanvpravo = true;
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(-5.48f, p.playerVelocity.x, 0.25f);
        Assert.Equal(5.48f, p.playerVelocity.y, 0.25f);
        float vx = p.playerVelocity.x;
        Host.Frame();
        Assert.True(p.playerVelocity.x > vx);
    }

    [Fact]
    public void Ledge()
    {
        // Spawned just below a box tagged ugolplatform, the player hangs: the height is held,
        // gravity is 0, and D does not move the player sideways.
        var p = Player(y: 4.7f);
        var ledge = Box("kray", 1, 5, -2.3f, tag: "ugolplatform");
        Frames(5);
        Assert.Equal(ledge, p.kasanieKrayPlatform);
        Assert.Equal(4.7f, p.transform.position.y, 3);
        Assert.Equal(0, p.gravityValue);
        Host.Press(KeyCode.D);
        Frames(3);
        Assert.Equal(0, p.transform.position.x, 3);
        Host.Release(KeyCode.D);
        // Space jumps back off the ledge at about -3.87 in x and clears kasanieKrayPlatform.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(-3.87f, p.playerVelocity.x, 0.25f);
        Assert.Null(p.kasanieKrayPlatform);
    }

    [Fact]
    public void Ladder()
    {
        var p = Player(x: 0.6f);
        var ladder = Box("lestnica", 1, 2, -2.3f, new Vector3(1, 4, 1), true);
        var zone = Box("zona", 1, 2, -2.3f, trigger: true);
        Frames(5);
        // E with W grabs the lestnica trigger. Moving zona away afterwards shows that the grip no
        // longer depends on the zone.
        Host.Press(KeyCode.E);
        Host.Press(KeyCode.W);
        Frames(10);
        Host.Release(KeyCode.E);
        zone.transform.position = Vector3.up * 50;
        Host.Frame();
        Assert.Equal(ladder, p.kasanieObekta);
        // On the ladder the player snaps to its x of 1, the body turns kinematic, and W climbs the
        // player above 1.9. Holding S for 30 frames climbs down and off.
        Assert.Equal(1, p.transform.position.x, 3);
        Assert.True(p.rigib.isKinematic);
        Assert.True(p.transform.position.y > 1.9f);
        Host.Release(KeyCode.W);
        Host.Press(KeyCode.S);
        Frames(30);
        Assert.Null(p.kasanieObekta);
        Host.Release(KeyCode.S);
        Frames(3);
        // A pointer down on the interaction button regrabs the ladder in place of E. Space then
        // leaves it with more than 3.5 upward speed and a non-kinematic body.
        p.VzaimodeistvieButton.GetComponent<proverkaNagatiyLestnica>().OnPointerDown(null);
        Host.Press(KeyCode.W);
        Frames(5);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Null(p.kasanieObekta);
        Assert.True(p.playerVelocity.y > 3.5f);
        Assert.False(p.rigib.isKinematic);
    }

    [Fact]
    public void LeavingTheLadderBoostsUp()
    {
        var p = Player(x: 1);
        Box("lestnica", 1, 1.5f, -2.3f, new Vector3(1, 3, 1), true);
        Frames(5);
        Host.Press(KeyCode.E);
        Host.Press(KeyCode.W);
        // The single | makes the loop run at least three frames, then keep going until the ladder
        // is left, up to 100 frames. Leaving the top gives 3.87 upward, less one frame of gravity.
        for (int i = 0; i < 100 && p.kasanieObekta != null | i < 3; i++) Host.Frame();
        Assert.Equal(3.87f - 0.2f, p.playerVelocity.y, 0.05f);
    }

    [Fact]
    public void DoorAndCrate()
    {
        var p = Player();
        var handle = new GameObject("ruchka");
        // Add sets dversruchkoi before the door script wakes.
        Add<dverscript>(Box("dver", 0, 1, -2.3f, trigger: true), d => d.dversruchkoi = handle);
        var crate = Box("yshik", 0.5f, 0.5f, -2.3f, trigger: true);
        Frames(5);
        Host.Press(KeyCode.E);
        Frames(5);
        Host.Release(KeyCode.E);
        // E at the door and crate turns the handle to a local y of 354, destroys the crate, sets
        // vzylYshik and plays podnimaetYshik.
        Frames(20);
        Assert.Equal(354, handle.transform.localEulerAngles.y, 2);
        Assert.True(crate == null);
        Assert.True(p.vzylYshik);
        Assert.Equal("podnimaetYshik", Anim(p).state);
    }

    [Fact]
    public void CornerMarker()
    {
        var p = Player();
        var corner = Box("ugolPovorota", 0, 1, -2.3f, trigger: true);
        // Standing on an ugolPovorota trigger records it, shows and tilts iconBashny, and changes
        // the image's alpha every frame within the range 0.1 to 1. Walking 20 frames away clears
        // all of this and sets alpha back to 1.
        var image = Add<nahoditsyVugluPovorota>(new GameObject("indicator"), n => n.uprav = p).gameObject.AddComponent<Image>();
        Frames(5);
        Assert.Equal(corner, p.ugolpovorota);
        Assert.True(p.iconBashny.GetComponent<MeshRenderer>().enabled);
        Assert.True(p.iconBashny.transform.localEulerAngles.z > 0);
        float a = image.color.a;
        Host.Frame();
        Assert.NotEqual(a, image.color.a);
        Assert.InRange(image.color.a, 0.1f, 1);
        Host.Press(KeyCode.D);
        Frames(20);
        Assert.Null(p.ugolpovorota);
        Assert.False(p.iconBashny.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, image.color.a);
    }

    [Fact]
    public void ACornerMoreThanOneAwayIsForgotten()
    {
        var p = Player();
        var mini = MiniPlayer();
        mini.name = "mini";
        Frames(3);
        var corner = new GameObject("ugolPovorota");
        // Both controllers keep a corner 0.9 away in x and forget it at 1.1. The 2.3 gap in z must
        // not count toward that distance.
        corner.transform.position = new Vector3(0.9f, 1, 0);
        p.ugolpovorota = mini.ugolpovorota = corner;
        Host.Frame();
        Assert.Equal(corner, p.ugolpovorota);
        Assert.Equal(corner, mini.ugolpovorota);
        corner.transform.position = new Vector3(1.1f, 1, 0);
        Host.Frame();
        Assert.Null(p.ugolpovorota);
        Assert.Null(mini.ugolpovorota);
    }

    [Fact]
    public void MiniGamePlayer()
    {
        var p = MiniPlayer();
        var ladder = Box("lestnica", 2, 1.5f, -2.3f, new Vector3(1, 3, 1), true);
        var zone = Box("zona", 2, 1.5f, -2.3f, trigger: true);
        Frames(5);
        // The mini-game controller crouches and jumps like the main one.
        Host.Press(KeyCode.S);
        Frames(2);
        Assert.Equal(1.8f, p.GetComponent<CharacterController>().height);
        Host.Release(KeyCode.S);
        Frames(2);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Release(KeyCode.Space);
        Assert.True(p.playerVelocity.y > 6);
        Frames(80);
        Host.Press(KeyCode.D);
        Host.Press(KeyCode.W);
        // Walking right until lestnica is grabbed snaps x to 2, and the grip survives zona moving
        // away. Leaving the top gives 5.48 upward, less one frame of gravity.
        for (int i = 0; i < 100 && p.kasanieObekta == null; i++) Host.Frame();
        Host.Release(KeyCode.D);
        Assert.Equal(ladder, p.kasanieObekta);
        Assert.Equal(2, p.transform.position.x, 3);
        zone.transform.position = Vector3.up * 50;
        Host.Frame();
        Assert.Equal(ladder, p.kasanieObekta);
        for (int i = 0; i < 100 && p.kasanieObekta != null; i++) Host.Frame();
        Assert.Equal(5.48f - 0.2f, p.playerVelocity.y, 0.05f);
    }
}
