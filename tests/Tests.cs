/*
 * Starts the RetailerService project for the password tests and drives new Scene objects with the
 * same command lines Program reads, checking the texts, colours, sprites and visibility left on
 * the components. xUnit builds a new test-class instance for each test, so each test gets its own
 * Scene, while one ServiceFixture serves all of PasswordPageTests and keeps its password between
 * them. Parallel runs are off because the tests share static settings such as ServiceBaseURL and
 * swap Console.Out to capture what the stubs print.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Static;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ServiceFixture : IDisposable
{
    public const string BaseURL = "http://localhost:5081/";
    private readonly Process service;

    public ServiceFixture()
    {
        // Starts the service with first1 as its password, from the project folder four levels
        // above the test output directory.
        var start = new ProcessStartInfo("dotnet", $"run --project {AppContext.BaseDirectory}../../../../stubs/RetailerService -- first1") { RedirectStandardOutput = true };
        // The stub reads this as its urls setting, so it listens on BaseURL.
        start.Environment["ASPNETCORE_URLS"] = BaseURL;
        service = Process.Start(start);
        // Blocks until the service reports it is listening; if it exits first, ReadLine returns
        // null and the constructor throws.
        while (!service.StandardOutput.ReadLine().Contains("Now listening"))
        {
        }
    }

    public void Dispose()
    {
        // Kill(true) also ends the child process that dotnet run started.
        service.Kill(true);
    }
}

public class PasswordPageTests : IClassFixture<ServiceFixture>
{
    private readonly Scene scene = new Scene();

    private string OldPassword => Scene.Get<InputField>(scene.PasswordPage, "txtOldPassword").text;

    [Fact]
    public void ChangePassword_ChangesItAtTheService()
    {
        Static_ServiceVariable.ServiceBaseURL = ServiceFixture.BaseURL;
        // first1 becomes first1#2, and the fields are expected to be cleared on success.
        scene.Do("password first1 first1#2 first1#2");
        Assert.Equal("Your password has been changed.", scene.Popup.txtMessage.text);
        Assert.Equal("", OldPassword);
        // A wrong old password is expected to leave the fields as typed.
        scene.Do("password first1 third3 third3");
        Assert.Equal("The old password is wrong.", scene.Popup.txtMessage.text);
        Assert.Equal("first1", OldPassword);
        // Sets the password back to first1, since the fixture and its password last for every test
        // in this class.
        scene.Do("password first1#2 first1 first1");
        Assert.Equal("Your password has been changed.", scene.Popup.txtMessage.text);
    }

    /// <summary>
    /// No fourth word leaves the repeat field empty; abcde and abcdf differ; abcd has four
    /// characters, under the required five.
    /// </summary>
    [Theory]
    [InlineData("password old new", Static_FixedVariable.Message_PasswordBlank)]
    [InlineData("password old abcde abcdf", Static_FixedVariable.Message_PasswordNotMatch)]
    [InlineData("password old abcd abcd", Static_FixedVariable.Message_PasswordMinRequire)]
    public void ChangePassword_RefusesBadFieldsWithoutARequest(string line, string message)
    {
        // Nothing is expected to listen on port 1, so any request would raise the error dialog;
        // its staying hidden shows the fields were refused first.
        Static_ServiceVariable.ServiceBaseURL = "http://localhost:1/";
        scene.Do(line);
        Assert.Equal(message, scene.Popup.txtMessage.text);
        Assert.False(scene.ErrorDialog.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// The service has no route under missing/, so it answers with an HTTP error instead of failing
    /// to connect.
    /// </summary>
    [Theory]
    [InlineData("http://localhost:1/", Static_FixedVariable.Error_Code_NetworkIssue, "Login")]
    [InlineData(ServiceFixture.BaseURL + "missing/", Static_FixedVariable.Error_Code_InternalSystemError, "Reload")]
    public void ChangePassword_ShowsTheErrorDialog(string baseURL, string caption, string button)
    {
        Static_ServiceVariable.ServiceBaseURL = baseURL;
        scene.Do("password first1 abcde abcde");
        Assert.Equal(caption, scene.ErrorDialog.txtCaption.text);
        Assert.Equal(button, scene.ErrorDialog.txtButtonText.text);
        Assert.InRange(scene.ErrorDialog.txtMessage.text.Length, 1, 100);
    }

    [Fact]
    public void ClosePasswordPage_HidesIt()
    {
        scene.Do("close");
        Assert.False(scene.PasswordPage.gameObject.activeInHierarchy);
    }

    [Theory]
    [InlineData("back lobby", "GameSelection")]
    [InlineData("back LCHorse", "LCHorse")]
    public void BackToGame_LoadsTheScene(string line, string sceneName)
    {
        // The stub's LoadScene prints the scene name, so the captured output shows which scene was
        // asked for.
        Assert.Contains("Loading scene " + sceneName, Dialogs.Output(() => scene.Do(line)));
    }
}

public class PreviewTests
{
    private readonly Scene scene = new Scene();

    private T Field<T>(GameType gameType, string field) => Scene.Get<T>(scene.Previews[gameType], field);

    private string Texts(GameType gameType) => string.Join(" ", Enumerable.Range(1, 6).Select(i => Field<Text>(gameType, "Text" + i).text));

    [Fact]
    public void PreviewResult_ShowsTheResultAmongItsNeighbours()
    {
        scene.Do("hide European_Roulette");
        Assert.False(scene.Previews[GameType.European_Roulette].gameObject.activeInHierarchy);
        scene.Do("preview European_Roulette 0 x");
        Assert.True(scene.Previews[GameType.European_Roulette].gameObject.activeInHierarchy);
        // Result 0 is first in its list, so the two before it wrap to 3 and 26 from the end, and
        // three follow it.
        Assert.Equal("3 26 0 32 15 19", Texts(GameType.European_Roulette));
        // Follows the red list: 3, 32 and 19 red, 26 and 15 black, 0 green.
        Assert.Equal(new[] { Color.red, Color.black, Color.green, Color.red, Color.black, Color.red },
            Enumerable.Range(1, 6).Select(i => Field<Image>(GameType.European_Roulette, "image" + i).color));
    }

    [Theory]
    [InlineData(GameType.Amerikan_Roulette, "2", "35 14 2 0 28 9")]
    [InlineData(GameType.European_Roulette, "32", "26 0 32 15 19 4")]
    public void PreviewResult_WrapsRoundTheWheel(GameType gameType, string result, string texts)
    {
        scene.Do($"preview {gameType} {result} x");
        Assert.Equal(texts, Texts(gameType));
    }

    /// <summary>
    /// The expected sprite index is the result's position in its list: 7 among the digits, QD and
    /// KS at 6 and 9 among the twelve cards.
    /// </summary>
    [Theory]
    [InlineData(GameType.LC10, "7", 7)]
    [InlineData(GameType.LC12, "QD", 6)]
    [InlineData(GameType.Dhas_Ka_Dham, "KS", 9)]
    public void PreviewResult_ShowsTheCard(GameType gameType, string result, int sprite)
    {
        scene.Do($"preview {gameType} {result} 2x");
        Assert.Same(scene.Previews[gameType].resultImages[sprite], Field<Image>(gameType, "image1").sprite);
        Assert.Equal(result, Field<Text>(gameType, "Text1").text);
        Assert.Equal("2x", Field<Text>(gameType, "Text2").text);
    }

    [Fact]
    public void PreviewResult_ShowsTheHorse()
    {
        RoulettePreview horse = scene.Previews[GameType.LCHorse];
        // JS is second among the cards, so the horse is expected blue and named Comet; 15:04:05 is
        // expected as 03:04:05 PM.
        horse.PreviewResult("JS", "2x", new DateTime(2026, 1, 1, 15, 4, 5));
        Assert.Same(horse.resultImages[1], Scene.Get<Image>(horse, "image1").sprite);
        Assert.Equal(new Color(0, 0, 1), Scene.Get<Text>(horse, "Text1").color);
        Assert.Equal("Comet", Scene.Get<Text>(horse, "Text2").text);
        Assert.Equal("2x", Scene.Get<Text>(horse, "Text3").text);
        Assert.Equal("03:04:05 PM", horse.txtDrawTime.text);
    }

    /// <summary>
    /// 00 is green on the full wheel; on the mini wheel odd 11 is red and even 12 black.
    /// </summary>
    [Theory]
    [InlineData("00", false, 0, 1)]
    [InlineData("11", true, 1, 0)]
    [InlineData("12", true, 0, 0)]
    public void RouletteColorByResult_FollowsTheWheel(string result, bool isMini, float red, float green)
    {
        Assert.Equal(new Color(red, green, 0), Static_Function.RouletteColorByResult(result, isMini));
    }

    [Fact]
    public void LC12ColorByResult_RedForHeartsAndDiamonds()
    {
        Assert.Equal(new[] { Color.red, Color.black, Color.red, Color.black }, new[] { "JH", "JS", "QD", "KC" }.Select(Static_Function.LC12ColorByResult));
    }
}

public class Dialogs
{
    public class Manager : SingletonMonoPlugins<Manager>
    {
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void ShowWinMsg_ShowsPlaysAndHides()
    {
        // A short show time lets the box hide within the one-second sleep; the value stays set for
        // the tests that follow.
        Static_SettingsVariable.WinMsgShowTime = 0.2f;
        var scene = new Scene();
        Assert.Contains("plays win_clip", Output(() => scene.Do("win 500")));
        Assert.Equal("500", scene.WinBox.txtWinAmt.text);
        Assert.True(scene.WinBox.gameObject.activeInHierarchy);
        Thread.Sleep(1000);
        Assert.False(scene.WinBox.gameObject.activeInHierarchy);
        // With no amount, the box is expected not to play its clip.
        Assert.DoesNotContain("plays", Output(() => scene.Do("win")));
    }

    [Fact]
    public void ErrorDialog_RaisesItsCategoryAndCloses()
    {
        Static_ServiceVariable.ServiceBaseURL = "http://localhost:1/";
        var scene = new Scene();
        // The unreachable port raises the error dialog, whose button is expected to report the
        // Ethernet category.
        scene.Do("password old abcde abcde");
        Assert.Contains("OnButton_Click: Ethernet", Output(() => scene.Do("errorbutton")));
        scene.Do("errorclose");
        Assert.False(scene.ErrorDialog.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Singleton_SecondCopyDestroysItself()
    {
        Manager first = new GameObject("first").AddComponent<Manager>();
        Manager second = new GameObject("second").AddComponent<Manager>();
        Assert.Same(first, Manager.Instance);
        Assert.Null(second.gameObject.GetComponent<Manager>());
    }
}
