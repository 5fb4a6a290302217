/*
 * Drives player movement and on-screen input through frames of the test host, holding keys between
 * Host.Press and Host.Release. The Rigidbody player from RigidPlayer is checked for walking, a
 * dash, a tint that fades back, jumping, a speed limit, wall hanging, ladder climbing and a door.
 * Other tests cover a plain jump script and turning the tower at a corner. They also cover the
 * four joystick kinds, whose outputs are read straight after pointer events built by At.
 */
using UnityEngine;
using Xunit;

public class ControlsTests : Scene
{
    static igrokControler RigidPlayer(float x, float y)
    {
        // A floor 40 wide whose top is at y 0, and a player box carrying the Rigidbody, Animator
        // and SpriteRenderer that igrokControler works with; top speed 4, jump strength 5.
        Box("pol", 0, -0.5f, 0, new Vector3(40, 1, 4));
        var p = Box("Igrok", x, y);
        p.AddComponent<Rigidbody>();
        p.AddComponent<Animator>();
        p.AddComponent<SpriteRenderer>();
        return Add<igrokControler>(p, c => { c.maxSkorost = 4; c.silaprigka = 5; });
    }

    /// <summary>
    /// Holding D for 10 frames moves the player to x 0.8, and one frame of LeftShift adds 0.48, to
    /// 1.28. On the next frame the sprite's green drops below 1, and it is back to 1 after 110
    /// more. Space gives an upward speed equal to silaprigka, 5, and a speed of 50 (30, 40) is cut
    /// to 10 in one frame.
    /// </summary>
    [Fact]
    public void RigidBodyPlayer()
    {
        var p = RigidPlayer(0, 0.501f);
        var body = p.GetComponent<Rigidbody>();
        Frames(3);
        Host.Press(KeyCode.D);
        Frames(10);
        Assert.Equal(0.8f, p.transform.position.x, 0.01f);
        Host.Press(KeyCode.LeftShift);
        Host.Frame();
        Host.Release(KeyCode.LeftShift);
        Host.Release(KeyCode.D);
        Assert.Equal(1.28f, p.transform.position.x, 0.01f);
        Host.Frame();
        Assert.True(p.GetComponent<SpriteRenderer>().color.g < 1);
        Frames(110);
        Assert.Equal(1, p.GetComponent<SpriteRenderer>().color.g);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Release(KeyCode.Space);
        Assert.Equal(5, body.velocity.y, 3);
        body.velocity = new Vector3(30, 40, 0);
        Host.Frame();
        Assert.Equal(10, body.velocity.magnitude, 3);
    }

    /// <summary>
    /// In the air beside the 20-high wall at x 1, the player hangs: prigokOtSteni is set and the
    /// body turns kinematic. Space then throws it away from the wall (x speed below -3) and upward
    /// (y speed above 9).
    /// </summary>
    [Fact]
    public void WallHangLadderAndDoor()
    {
        var p = RigidPlayer(0, 5);
        Box("stena", 1, 10, 0, new Vector3(1, 20, 1));
        p.OnGround = false;
        Host.Frame();
        Assert.True(p.prigokOtSteni);
        Assert.True(p.GetComponent<Rigidbody>().isKinematic);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(p.GetComponent<Rigidbody>().velocity.x < -3);
        Assert.True(p.GetComponent<Rigidbody>().velocity.y > 9);

        Host.Reset();
        p = RigidPlayer(0, 0.501f);
        // With R and W held on the ladder trigger at x 0.3, the player snaps to the ladder's x and
        // climbs above y 1; ten frames later the door handle stands at 354 degrees.
        Box("lestnica", 0.3f, 2, 0, new Vector3(1, 4, 1), true);
        var handle = new GameObject("ruchka");
        Add<dverscript>(Box("dver", 0, 1, 0, trigger: true), d => d.dversruchkoi = handle);
        Frames(3);
        Host.Press(KeyCode.R);
        Host.Press(KeyCode.W);
        Frames(10);
        Assert.True(p.naLestnice);
        Assert.Equal(0.3f, p.transform.position.x, 3);
        Assert.True(p.transform.position.y > 1);
        Frames(10);
        Assert.Equal(354, handle.transform.localEulerAngles.y, 2);
    }

    /// <summary>
    /// The body has no gravity, so only prigokScript moves it, and Space is held for one frame.
    /// fall stores y at frame 40, then subtracts y at frame 41, giving the one-frame drop of 0.03.
    /// The peak is 0.906 above the start, and the body ends back near y 0.5 with prigoksovershon
    /// cleared.
    /// </summary>
    [Fact]
    public void SimpleJump()
    {
        Box("pol", 0, -0.5f, 0, new Vector3(4, 1, 4));
        var g = Box("prygun", 0, 0.5f);
        g.AddComponent<Rigidbody>().useGravity = false;
        var jump = g.AddComponent<prigokScript>();
        Frames(3);
        Host.Press(KeyCode.Space);
        float top = 0, fall = 0;
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
            Host.Release(KeyCode.Space);
            top = System.Math.Max(top, g.transform.position.y);
            fall = i == 40 ? g.transform.position.y : i == 41 ? fall - g.transform.position.y : fall;
        }
        Assert.Equal(0.03f, fall, 4);
        Assert.Equal(0.5f + 0.906f, top, 0.01f);
        Assert.InRange(g.transform.position.y, 0.5f, 0.52f);
        Assert.False(jump.prigoksovershon);
    }

    /// <summary>
    /// A full or mini player at x 2 or -2 stands beside a corner trigger. Q for one frame starts
    /// the turn, during which its controller and animator are off while it stays a child of the
    /// tower. Afterwards the tower faces 90 (x 2) or 270 (x -2). The player is at x -1.15 × x (-2.3
    /// for x 2) and z -2.3, with its controller and animator on again.
    /// </summary>
    [Theory]
    [InlineData(false, 2, 90)]
    [InlineData(false, -2, 270)]
    [InlineData(true, 2, 90)]
    [InlineData(true, -2, 270)]
    public void TowerTurn(bool mini, float x, float angle)
    {
        var tower = Tower();
        tower.AddComponent<UpravlenieBashney>();
        var p = mini ? (Component)MiniPlayer(tower, x) : Player(tower, x);
        Box("ugolPovorota", x, 1, -2.3f, trigger: true);
        Frames(5);
        Assert.Equal(tower.transform, p.transform.parent);
        Host.Press(KeyCode.Q);
        Host.Frame();
        Host.Release(KeyCode.Q);
        Frames(10);
        Assert.False(p.GetComponent<CharacterController>().enabled);
        Assert.False(Anim(p).enabled);
        Assert.Equal(tower.transform, p.transform.parent);
        Frames(60);
        Assert.Equal(angle, tower.transform.eulerAngles.y, 2);
        Assert.Equal(tower.transform, p.transform.parent);
        Assert.Equal(-1.15f * x, p.transform.position.x, 2);
        Assert.Equal(-2.3f, p.transform.position.z, 3);
        Assert.True(p.GetComponent<CharacterController>().enabled);
        Assert.True(Anim(p).enabled);
    }

    /// <summary>
    /// A press 300 pixels out gives full right input: move.x is 1, and 11 frames move the player to
    /// x 0.8.
    /// </summary>
    [Fact]
    public void OnScreenControls()
    {
        var p = Player(Tower(false));
        var stick = Stick<VariableJoystick>();
        Add<mobilUpravlenie>(p.gameObject, m => m.variableJoystick = stick);
        Frames(3);
        stick.OnPointerDown(At(300, 0));
        Frames(11);
        Assert.Equal(1, p.move.x);
        Assert.Equal(0.8f, p.transform.position.x, 0.01f);
    }

    /// <summary>
    /// The base is hidden until pressed, then shown at the press point. Dragging 50 pixels right
    /// gives Horizontal 0.5, so the stick reaches 100 pixels. Release hides the base again.
    /// </summary>
    [Fact]
    public void FloatingJoystickShowsItsBaseWhereTouched()
    {
        var s = Stick<FloatingJoystick>();
        Host.Frame();
        Assert.False(s.background.gameObject.activeSelf);
        s.OnPointerDown(At(300, 100));
        Assert.True(s.background.gameObject.activeSelf);
        Assert.Equal(300, s.background.anchoredPosition.x);
        s.OnDrag(At(350, 100));
        Assert.Equal(0.5f, s.Horizontal);
        Assert.Equal(0, s.Vertical);
        s.OnPointerUp(null);
        Assert.False(s.background.gameObject.activeSelf);
    }

    /// <summary>
    /// The private moveThreshold set to -1 reads back as 1 after one frame. The drag is 450 - 300 =
    /// 150 pixels, 50 beyond the 100-pixel reach, so the base follows by 50 to x 350 and Horizontal
    /// stays 1.
    /// </summary>
    [Fact]
    public void DynamicJoystickWithANegativeThreshold()
    {
        var s = Stick<DynamicJoystick>();
        Set(s, "moveThreshold", -1f);
        Host.Frame();
        Assert.Equal(1, s.MoveThreshold);
        s.OnPointerDown(At(300, 0));
        s.OnDrag(At(450, 0));
        Assert.Equal(350, s.background.anchoredPosition.x, 3);
        Assert.Equal(1, s.Horizontal);
        s.OnPointerUp(null);
        Assert.False(s.background.gameObject.activeSelf);
    }

    /// <summary>
    /// A 50-pixel drag gives 0.5. A drag to (300, 400), 500 pixels out, is cut to length 1 along
    /// its direction, giving 0.6 and 0.8. Pointer up sets both to 0.
    /// </summary>
    [Fact]
    public void StickPastTheEdgeGivesLengthOneAndPointerUpZero()
    {
        var s = Stick<VariableJoystick>();
        Host.Frame();
        s.OnDrag(At(50, 0));
        Assert.Equal(0.5f, s.Horizontal);
        s.OnDrag(At(300, 400));
        Assert.Equal(0.6f, s.Horizontal, 3);
        Assert.Equal(0.8f, s.Vertical, 3);
        s.OnPointerUp(null);
        Assert.Equal(0, s.Horizontal);
        Assert.Equal(0, s.Vertical);
    }

    /// <summary>
    /// With the camera 10 back, a drag 216 pixels right of (960, 540) puts the handle, and the
    /// static FixedJoystick.Position, at world x 1, the MoveRadius set above. Ending the drag
    /// returns both to 0.
    /// </summary>
    [Fact]
    public void FixedJoystickHandleFollowsTheDrag()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        var handle = new GameObject("Handle");
        var stick = new GameObject("fixed").AddComponent<FixedJoystick>();
        handle.transform.SetParent(stick.transform);
        Set(stick, "Handle", handle);
        Set(stick, "MoveRadius", 1f);
        Host.Frame();
        stick.OnDrag(At(960 + 216, 540));
        Assert.Equal(1, handle.transform.position.x, 3);
        Assert.Equal(1, FixedJoystick.Position.x, 3);
        stick.OnEndDrag(null);
        Assert.Equal(0, handle.transform.position.x);
        Assert.Equal(0, FixedJoystick.Position.magnitude);
    }

    /// <summary>
    /// Stick input (0.6, 0.8) drives x and z. At speed 10 the push is (6, 8), and one step adds
    /// (0.12, 0.16), a fiftieth of it.
    /// </summary>
    [Fact]
    public void StickAddsVelocityEachFixedStep()
    {
        var stick = Stick<VariableJoystick>();
        var body = new GameObject("body").AddComponent<Rigidbody>();
        body.useGravity = false;
        var example = body.gameObject.AddComponent<JoystickPlayerExample>();
        example.speed = 10;
        example.variableJoystick = stick;
        example.rb = body;
        stick.OnDrag(At(60, 80));
        Host.Frame();
        Assert.Equal(0.12f, body.velocity.x, 3);
        Assert.Equal(0.16f, body.velocity.z, 3);
    }
}
