/*
 * xUnit facts drive one static Program through text commands and check substrings of its summary.
 * The game is shared by every fact, so menu fields, skin files and the static engine, gear, input
 * and camera flags carry from one fact into the next.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    static readonly Program game = new Program();

    static string Screen(params string[] lines)
    {
        foreach (string line in lines)
            game.Do(line);
        return game.Summary();
    }

    static string Download(string name)
    {
        // Writes a 3 by 2 PNG named skin into the working directory and downloads it through a
        // file URL, so no network is needed.
        File.WriteAllBytes("skin", new UnityEngine.Texture2D(3, 2).EncodeToPNG());
        return Screen("type name " + name, "type url file://" + Path.GetFullPath("skin"), "press menu OnButtonDownload");
    }

    [Fact]
    public void DownloadRefusesAnEmptyFieldOrAFailedFetchAndResetFormClearsTheForm()
    {
        Assert.Contains("Write a URL.", Screen("type name x", "type url ", "press menu OnButtonDownload"));
        Assert.Contains("Write a name.", Screen("type name ", "type url file:///none.png", "press menu OnButtonDownload"));
        Assert.Contains("RGBA(1, 0, 0, 1)", Screen("type name none", "press menu OnButtonDownload"));
        Assert.Contains("result: hidden", Screen("press menu ResetForm"));
        Assert.Equal("", game.menu.inputFieldName.text + game.menu.inputFieldURL.text);
    }

    [Fact]
    public void DownloadedSkinShowsAsARowThatAppliesAndDeletesIt()
    {
        // The row index is read from the skins line, where each row appears as its index followed
        // by its text.
        string screen = Download("blue"), row = Regex.Match(screen, @"(\d+) blue").Groups[1].Value;
        Assert.Contains("Success. RGBA(0, 1, 0, 1)", screen);
        Assert.Contains("model skin: 3x2", Screen($"row {row} OnButtonSelect"));
        Assert.DoesNotContain("blue.png", Screen($"row {row} OnButtonDelete"));
    }

    [Fact]
    public void UpdateListLeavesTheListAloneOutsideTheMenu()
    {
        Download("grey");
        // The file is deleted so that the row can survive only if UpdateList did not rebuild the
        // list while the bus scene was active.
        File.Delete("Skins/grey.png");
        SceneManager.LoadScene("bus");
        Screen("press menu UpdateList");
        SceneManager.LoadScene("menu");
        Assert.Contains("grey.png", Screen());
    }

    [Fact]
    public void ThrottleDrivesTheMotorWheelsWithTheEngineOnAndTheBrakeHoldsAllWheels()
    {
        // With the engine toggled on and throttle 1, the second axle's wheels get 1 × 400 and the
        // first axle's wheels get none.
        Assert.Contains("0/0, 0/0, 400/0, 400/0", Screen("press bus PrenderMotor", "press controls Acelerar 1", "step"));
        Assert.Contains("0/0, 0/0, -400/0, -400/0", Screen("press controls CambiarMarcha", "press controls Acelerar 1", "step", "press controls CambiarMarcha"));
        // With the engine toggled back off and brake 1, every wheel gets 1000 brake torque and no
        // motor torque.
        Assert.Contains("0/1000, 0/1000, 0/1000, 0/1000\nbrake lights 0.7", Screen("press bus PrenderMotor", "press controls Frenar 1", "step"));
        Assert.Contains("0/0, 0/0, 0/0, 0/0", Screen("press controls Acelerar 1", "step"));
        Assert.Contains("brake lights 0.5", Screen("press controls Frenar 0"));
    }

    [Fact]
    public void LightsSwitchOnAndOffAndEachCameraButtonHoldsItsOwnDirection()
    {
        Assert.Contains("lights True", Screen("press controls Lights"));
        Assert.Contains("lights False", Screen("press controls Lights"));
        Assert.Contains("right False, left True", Screen("press right PressRotarCamara", "press left PressRotarCamara", "press right UnpressRotarCamara"));
        Screen("press left UnpressRotarCamara");
    }

    [Fact]
    public void NeedleFollowsTheSpeedWithTheEngineOnAndEasesBackWithItOff()
    {
        Assert.Contains("needle 40", Screen("press bus PrenderMotor", "speed 10", "step"));
        Assert.Contains("needle -90", Screen("speed 50", "step"));
        Assert.Contains("needle -86.4", Screen("press bus PrenderMotor", "step"));
    }
}
