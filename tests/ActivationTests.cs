/*
 * Drives the activation screen, license loading, demo limits and update checks on a started-up
 * program, stepping frames and pressing keys through the test kit. A request either goes nowhere,
 * because http_proxy is cleared, or goes through WithServer to a local ProductServer that the
 * proxy variable points at. Each test therefore sets or clears that variable before anything
 * contacts a server. The license test writes license.xml into the application data path and
 * restarts, so that the start-up reads that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SmartLocalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ActivationTests
{
    /// <summary>
    /// Each field in turn is activated, a frame is stepped, its group is set and another frame is
    /// stepped. The first frame step is needed because InputField selects itself only at its next
    /// LateUpdate, not inside ActivateInputField.
    /// </summary>
    static void Type(ActivationCodeInputField code, params string[] groups)
    {
        for (int i = 0; i < groups.Length; i++)
        {
            code.inputFields[i].ActivateInputField();
            Kit.Frames(1);
            code.inputFields[i].text = groups[i];
            Kit.Frames(1);
        }
    }

    /// <summary>Presses the keys together for one frame, then releases them.</summary>
    static void Keys(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
            EngineHost.SetKey(key, true);
        Kit.Frames(1);
        foreach (KeyCode key in keys)
            EngineHost.SetKey(key, false);
    }

    static T WithServer<T>(string version, string url, Func<T> action)
    {
        ProductServer.Server server = new ProductServer.Server();
        // The proxy variable is set to localhost at the port that Start returns. This sends the
        // program's requests to this server, which was started with the given version and URL.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Start(0, version, url));
        try { return action(); }
        finally
        {
            // The variable is cleared and the server stopped in finally, even when the action
            // throws, so later code doesn't send requests to a stopped server.
            Environment.SetEnvironmentVariable("http_proxy", null);
            server.Stop();
        }
    }

    /// <summary>
    /// This is true when the program reports activation or a license.xml exists in the application
    /// data path. A refused code must leave neither.
    /// </summary>
    static bool Licensed() => ProductManager.IsActivated() || File.Exists(GameManager.GetApplicationDataPath() + "/license.xml");

    [Fact]
    public void ActivationScreen_TakesCodeMovesFocusByTabAndReportsRefusal()
    {
        // The variable is cleared first, so the first activation attempt below finds no server.
        Environment.SetEnvironmentVariable("http_proxy", null);
        Kit.StartUp();
        Menu m = Kit.OpenProfileList(false);
        ActivationScreen a = m.activation;
        ActivationCodeInputField code = a.activationCodeInputField;
        Assert.True(a.gameObject.activeSelf);
        Assert.Matches("^UDID: [0-9A-F]{8}$", a.deviceUUIDText.text);
        Assert.Equal("UDID: " + ProductManager.GetDeviceUUID(), a.deviceUUIDText.text);
        Assert.False(code.activateButton.gameObject.activeSelf);

        code.inputFields[0].ActivateInputField();
        Kit.Frames(1);
        // Tab moves the selection from the first field to the second.
        Keys(KeyCode.Tab);
        Assert.Same(code.inputFields[1].gameObject, EventSystem.current.currentSelectedGameObject);
        // Lower-case "ab12" comes back as "AB12". A full group moves the selection to the second
        // field, even though Type had just selected the first.
        Type(code, "ab12");
        Assert.Equal("AB12", code.inputFields[0].text);
        Assert.Same(code.inputFields[1].gameObject, EventSystem.current.currentSelectedGameObject);
        Type(code, "ab12", "cd34", "ef56");
        Assert.False(code.activateButton.gameObject.activeSelf);
        // The button appears only once all four groups are filled. GetValue joins the groups with
        // hyphens, and the selection jumps to the button.
        Type(code, "ab12", "cd34", "ef56", "GH78");
        Assert.True(code.activateButton.gameObject.activeSelf);
        Assert.Equal("AB12-CD34-EF56-GH78", code.GetValue());
        Assert.Same(code.activateButton.gameObject, EventSystem.current.currentSelectedGameObject);
        // Shift+Tab goes backwards, from the button to the last field. On the first field it stays
        // there and does not wrap.
        Keys(KeyCode.LeftShift, KeyCode.Tab);
        Assert.Same(code.inputFields[3].gameObject, EventSystem.current.currentSelectedGameObject);
        code.inputFields[0].ActivateInputField();
        Kit.Frames(1);
        Keys(KeyCode.LeftShift, KeyCode.Tab);
        Assert.Same(code.inputFields[0].gameObject, EventSystem.current.currentSelectedGameObject);

        // With no proxy, the attempt ends in yellow network-error text. Through the server the
        // code is refused in red, no license appears, and the section for users without a code is
        // shown.
        code.activateButton.onClick.Invoke();
        Assert.Equal("#NetworkConnectionError#", a.statusText.text);
        Assert.Equal(Color.yellow, a.statusText.color);
        WithServer("1.1.0", "http://u.example/", () => { code.activateButton.onClick.Invoke(); return 0; });
        Assert.Equal("The product key is not valid.", a.statusText.text);
        Assert.Equal(Color.red, a.statusText.color);
        Assert.False(Licensed());
        Assert.True(a.noActivationCodeSection.activeSelf);

        // One button opens a web page, which EngineHost records. The other two hide the screen and
        // show the profile selection, which is why the screen is put back in between.
        a.visitWebsiteButton.onClick.Invoke();
        Assert.Equal("http://fentavan.example/", EngineHost.OpenedURL);
        a.tryFentaVanButton.onClick.Invoke();
        Assert.False(a.gameObject.activeSelf);
        Assert.True(m.select.gameObject.activeSelf);
        m.select.Hide();
        a.Show();
        a.runFentaVanButton.onClick.Invoke();
        Assert.False(a.gameObject.activeSelf);
        Assert.True(m.select.gameObject.activeSelf);
    }

    [Fact]
    public void ActivationCode_ForeignGroupIsNotSent()
    {
        Environment.SetEnvironmentVariable("http_proxy", null);
        Kit.StartUp();
        ActivationScreen a = Kit.OpenProfileList(false).activation;
        ActivationCodeInputField code = a.activationCodeInputField;
        // The last group holds a non-ASCII letter, so the button stays hidden. Because http_proxy
        // is cleared, any request would leave the network-error text. The empty status therefore
        // shows that invoking the click directly went no further.
        Type(code, "AB12", "CD34", "EF56", "ÄB12");
        Assert.False(code.activateButton.gameObject.activeSelf);
        code.activateButton.onClick.Invoke();
        Assert.Equal("", a.statusText.text);
    }

    [Fact]
    public void License_MadeUpLicenceIsRefusedAtStartUp()
    {
        // The returned home is passed to the later StartUp calls, so each restart reads the
        // license file written just before it.
        string home = Kit.StartUp();
        string file = GameManager.GetApplicationDataPath() + "/license.xml";
        // A well-formed file with a made-up signature is still loaded. It doesn't activate the
        // product, Balloons stays limited, and the activation screen opens.
        File.WriteAllText(file, "<license><activationID>AB12-CD34EF56</activationID><expiryDate>2999-12-31</expiryDate>" +
            "<signature>" + Convert.ToBase64String(new byte[128]) + "</signature></license>");
        Kit.StartUp(home);
        Assert.NotNull(ProductManager.GetLicense());
        Assert.False(ProductManager.IsActivated());
        Assert.False(ProductManager.IsFullGameAvailable(GameRepository.GetInstance().FindById("Balloons")));
        Menu m = Kit.OpenProfileList(false);
        Assert.True(m.activation.gameObject.activeSelf);

        // With a lower-case ID and a signature that isn't Base64, the file is dropped altogether.
        File.WriteAllText(file, "<license><activationID>ab12-cd34ef56</activationID><expiryDate>2999-12-31</expiryDate>" +
            "<signature>x</signature></license>");
        Kit.StartUp(home);
        Assert.Null(ProductManager.GetLicense());
    }

    [Fact]
    public void DemoLimits_OnlyFreeGamesAreFullOthersOpenTheirVideo()
    {
        Kit.StartUp();
        // Exactly these three games are full in the demo. Sorting by ID keeps the check
        // independent of the repository's order.
        Assert.Equal(new[] { "Cocoons", "HungryFish", "Suns" }, GameRepository.GetInstance().FindAll()
            .Where(ProductManager.IsFullGameAvailable).Select(g => g.GetId()).OrderBy(id => id));

        GameListScreenGUIController list = Kit.GameList();
        GameVideoPreviewWindow window = list.gameVideoPreviewWindow;
        Kit.Run(list.transform.parent.gameObject);

        GameThumb[] thumbs = list.scrollView.content.GetComponentsInChildren<GameThumb>(true);
        Assert.Equal(21, thumbs.Length);
        // Titles read as the id wrapped in # marks plus "Title", so "Suns" matches "#SunsTitle#".
        Func<string, GameThumb> find = id => thumbs.Single(t => t.gameTitle.text == "#" + id + "Title#");
        // A full game's thumb has its movie off. Pressing a limited game's thumb plays that game's
        // movie with sound in the preview window. No scene is loaded, which SceneManager.LoadScene
        // would have recorded in EngineHost.RequestedScene.
        Assert.False(find("Suns").gameMovie.enabled);
        GameThumb car = find("CityCar");
        Assert.True(car.gameMovie.enabled);
        Kit.Press(car);
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal(LanguageManager.Instance.GetTextValue("CityCarTitle"), window.gameTitleHeader.text);
        MovieTexture movie = (MovieTexture)window.playVideo.rawImage.texture;
        Assert.Equal("CityCar", movie.name);
        Assert.True(movie.isPlaying && window.playVideo.audioSource.isPlaying);
        Assert.Null(EngineHost.RequestedScene);
    }

    [Fact]
    public void ProductUpdate_ReadsServerVersionAndUrl()
    {
        Kit.StartUp();
        Environment.SetEnvironmentVariable("http_proxy", null);
        // The private static cache is cleared by reflection; otherwise a result from earlier code
        // would be returned and the no-server cases couldn't give null.
        typeof(ProductManager).GetField("productUpdateInfo", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Assert.Null(ProductManager.GetProductUpdateInfo());
        // Neither a missing server nor one started without a version gives update info.
        Assert.Null(WithServer<ProductUpdateInfo>(null, null, ProductManager.GetProductUpdateInfo));
        ProductUpdateInfo info = WithServer("1.2.3", "http://u.example/new", ProductManager.GetProductUpdateInfo);
        Assert.Equal("http://u.example/new", info.GetUpdateURL());
        Assert.True(info.IsNewerThan(ProductManager.VERSION));
        // The comparison is strict: the same version is not newer.
        Assert.False(info.IsNewerThan("1.2.3"));
        // Asked again with the server gone, the same object comes back, so the result is cached.
        Assert.Same(info, ProductManager.GetProductUpdateInfo());
    }
}
