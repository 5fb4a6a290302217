/*
 * Checks the camera, menu, UI-panel, light and consent scripts. Each test attaches a script to a
 * bare object, runs one or more frames, and reads transforms, PlayerPrefs, scenes and the Host's
 * quit and URL records. Host.BuildScenes and PlayerPrefs are seeded before the first frame,
 * because the scripts read them when they start. Camera expectations come from a follow speed
 * where one frame covers a known fraction of the distance.
 */
using Unity.Services.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Scene
{
    static Camera MainCamera()
    {
        var camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        return camera.AddComponent<Camera>();
    }

    [Fact]
    public void CameraFollow()
    {
        var player = Obj("Igrok", 20, 3);
        var follow = MainCamera().gameObject.AddComponent<kamera>();
        follow.povodok = player;
        follow.smechenY = 2;
        follow.smechenZ = -10;
        follow.skorost = 5;
        // From the origin, one frame moves each coordinate a tenth of the way to its target: x
        // toward 22, y toward 3 + 2 = 5, and z toward -10.
        Host.Frame();
        Assert.Equal(2.2f, follow.transform.position.x, 4);
        Assert.Equal(0.5f, follow.transform.position.y, 4);
        Assert.Equal(-1, follow.transform.position.z, 4);
        // At speed 50 the camera reaches its target in one frame. The table gives the x each
        // player x maps to: 10 gives 14.5, 20 gives 22, 30 gives 31, and the negatives mirror
        // these.
        follow.skorost = 50;
        float[] xs = { 0, 10, -10, 20, -20, 30, -30 }, sections = { 0, 14.5f, -14.5f, 22, -22, 31, -31 };
        for (int i = 0; i < xs.Length; i++)
        {
            player.transform.position = new Vector3(xs[i], 3, 0);
            Host.Frame();
            Assert.Equal(sections[i], follow.transform.position.x, 4);
        }
    }

    [Fact]
    public void TwoDThreeDSwitch()
    {
        var camera = MainCamera();
        camera.orthographic = true;
        camera.gameObject.AddComponent<kamera>();
        var button = Obj("knopka").AddComponent<trehmernoePerekluchenie>();
        // Each call toggles orthographic and sets the button's scale: 3 in perspective and 1.5 in
        // orthographic.
        button.perekluchenie();
        Assert.False(camera.orthographic);
        Assert.Equal(3, button.transform.localScale.x);
        button.perekluchenie();
        Assert.True(camera.orthographic);
        Assert.Equal(1.5f, button.transform.localScale.x);
    }

    [Fact]
    public void Menus()
    {
        Host.BuildScenes.AddRange(new[] { "menu", "igra" });
        PlayerPrefs.SetInt("nomerurovny", 3);
        var b = Obj("knopki").AddComponent<button>();
        b.ekran = Obj("ekran", 0, 100);
        b.menuprefab = Prefab("menu");
        Host.Frame();
        Assert.Equal(3, PlayerPrefs.GetInt("nomerurovny"));
        // otcritMenu and Escape each open a menu. Two menu-tagged objects are found, and the
        // second sits under ekran at local y 200 with scale 1.
        b.otcritMenu();
        Host.Press(KeyCode.Escape);
        Host.Frame();
        var menus = Copies("menu");
        Assert.Equal(2, menus.Length);
        Assert.Equal(b.ekran.transform, menus[1].transform.parent);
        Assert.Equal(200, menus[1].transform.localPosition.y, 3);
        Assert.Equal(1, menus[1].transform.localScale.x, 3);
        // startpressed loads build index 1 and destroys ekran with the old scene. The other
        // buttons load menu, reload igra, ask to quit and open an https address.
        b.startpressed();
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(b.ekran == null);
        b.menuPressed();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        b.startpressed();
        b.restartpressed();
        Assert.Equal("igra", SceneManager.GetActiveScene().name);
        b.exitPressed();
        Assert.True(Host.quitAsked);
        b.ocenitPressed();
        Assert.StartsWith("https://", Host.urlOpened);
    }

    [Theory]
    [InlineData(5, 5)]
    [InlineData(6, 0)]
    public void AStoredLevelOver5BecomesZero(int stored, int level)
    {
        PlayerPrefs.SetInt("nomerurovny", stored);
        Obj("knopki").AddComponent<button>();
        Host.Frame();
        Assert.Equal(level, PlayerPrefs.GetInt("nomerurovny"));
    }

    [Fact]
    public void EquipmentPanel()
    {
        var panel = Obj("snarygenie").AddComponent<snarygenie>();
        panel.ekran = Obj("ekran");
        var shade = panel.ekran.AddComponent<Image>();
        Host.Frame();
        Assert.Equal(-1430, panel.transform.localPosition.x);
        // After two Z presses a second apart, the panel is open 70 frames later at -1920 / 2.7 +
        // 10 ≈ -701.1, with the shade at alpha 0.7. A third press returns it to -1430 with alpha
        // 0.
        Host.Press(KeyCode.Z);
        Frames(10, 0.1f);
        Host.Press(KeyCode.Z);
        Frames(70, 0.1f);
        Assert.Equal(-1920 / 2.7f + 10, panel.transform.localPosition.x, 2);
        Assert.Equal(0.7f, shade.color.a);
        Host.Press(KeyCode.Z);
        Frames(80, 0.1f);
        Assert.Equal(-1430, panel.transform.localPosition.x);
        Assert.Equal(0, shade.color.a);
    }

    [Fact]
    public void HalfScreenImage()
    {
        var image = Obj("image");
        var rect = image.AddComponent<RectTransform>();
        image.AddComponent<imageScript>();
        // 960 by 1080 at x 480 is half of a 1920 by 1080 area, with the image's left edge at the
        // centre.
        Host.Frame();
        Assert.Equal(960, rect.sizeDelta.x);
        Assert.Equal(1080, rect.sizeDelta.y);
        Assert.Equal(480, rect.localPosition.x);
    }

    [Fact]
    public void LightFade()
    {
        var light = Obj("svet").AddComponent<Light>();
        light.gameObject.AddComponent<csLightControl>()._lihgt = light;
        // The light holds 1 for 24 frames, is near 0.5 at 50 frames and is off by 100.
        Frames(24);
        Assert.Equal(1, light.intensity);
        Frames(26);
        Assert.Equal(0.5f, light.intensity, 1);
        Frames(50);
        Assert.Equal(0, light.intensity);
    }

    [Fact]
    public void StoredConsent()
    {
        // A stored 1 starts collection and removes the prompt on the first frame.
        PlayerPrefs.SetInt("soglasieIgroka", 1);
        var prompt = Obj("soglasie");
        Obj("analitica").AddComponent<analiticaUnity>().obektSoglasiy = prompt;
        Host.Frame();
        Assert.True(AnalyticsService.Instance.collecting);
        Assert.True(prompt == null);
    }

    [Fact]
    public void AskForConsent()
    {
        var prompt = Obj("soglasie");
        var consent = Obj("analitica").AddComponent<analiticaUnity>();
        consent.obektSoglasiy = prompt;
        Host.Frame();
        // With no stored answer, nothing is collected. NO asks to quit and stores nothing. YES
        // stores 1, starts collection and removes the prompt.
        Assert.False(AnalyticsService.Instance.collecting);
        consent.AskForConsentNO();
        Assert.True(Host.quitAsked);
        Assert.Equal(-1, PlayerPrefs.GetInt("soglasieIgroka", -1));
        consent.AskForConsentYES();
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("soglasieIgroka"));
        Assert.True(AnalyticsService.Instance.collecting);
        Assert.True(prompt == null);
    }
}
