using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
    [Fact]
    public void J1_WalkAndJump()
    {
        var p = Player();
        Frames(5);
        Assert.True(p.groundedPlayer);
        Host.Press(KeyCode.D);
        Frames(25);
        Assert.Equal(2, p.transform.position.x, 0.2f);
        Assert.Equal(1, p.transform.right.x, 3);
        Host.Release(KeyCode.D);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Release(KeyCode.Space);
        Assert.Equal(6.64f, p.playerVelocity.y, 0.3f);
        Frames(20);
        Assert.True(p.transform.position.y > 2);
        Frames(60);
        Assert.Equal(1, p.transform.position.y, 2);
        Assert.True(p.groundedPlayer);
    }
}
