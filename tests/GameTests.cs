/*
 * Drives the game end to end by typing commands into Host.Run, then reading back two things: the
 * console text captured in a StringWriter and the objects left in Engine.objects. Helpers turn
 * world positions into the pixels the camera expects, count clip plays in the captured text, and
 * read triggers, labels and sliders by object name. Engine state is static, so every test depends
 * on the constructor's Host.Start to clear it, and game time moves only in the host's 0.02-second
 * frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test plays through the host's scenes and typed commands, from a freshly loaded Menu.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Host.Start();
    }

    void Play(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    void InGame()
    {
        // InGame presses play and waits 55 frames for the Game scene. It then dismisses the start
        // panel with Escape and waits another 55 frames until timeScale is back to 1, as
        // TheGameWaitsBehindTheStartPanelUntilEscape checks.
        Play("button play", "wait 1.1", "key Escape", "wait 1.1");
    }

    void Mouse(string kind, Vector3 world)
    {
        // This inverts the camera mapping: pixel = (400 + 100x, 300 + 100y), rounded, so world
        // (-0.9, -1) becomes "310 200".
        Play(kind + " " + Math.Round(400 + world.x * 100) + " " + Math.Round(300 + world.y * 100));
    }

    Creep Selected()
    {
        Creep slime = Slimes()[0];
        Mouse("click", slime.mPosition);
        return slime;
    }

    int Heard(string clip)
    {
        // The clip is a regex, and the trailing " on" keeps "sound 1" from also counting "sound
        // 10" or "sound 11".
        return Regex.Matches(output.ToString(), "Play " + clip + " on").Count;
    }

    static GameObject Body(string name)
    {
        return Engine.objects.Find(body => body.name == name);
    }

    static System.Collections.Generic.List<string> Triggers(Creep slime)
    {
        return slime.GetComponent<Animator>().triggers;
    }

    static string Last(string name)
    {
        return Body(name).GetComponent<Animator>().triggers.LastOrDefault();
    }

    static string Text(string name)
    {
        return Body(name).GetComponent<Text>().text;
    }

    static Creep[] Slimes()
    {
        return Engine.objects.Select(body => body.GetComponent<Creep>()).Where(slime => slime != null).ToArray();
    }

    [Fact]
    public void MenuMusicLoopsOnceAndAmbienceComesEveryFewSeconds()
    {
        // This runs 600 frames. The second music clip must start exactly once, and two or three of
        // the last three sound clips must play.
        Play("wait 12");
        Assert.Single(Regex.Matches(output.ToString(), "music 1 on MusicManager AudioSource 0"));
        Assert.InRange(Heard("sound (9|10|11)"), 2, 3);
    }

    [Fact]
    public void CreditsShowAndHide()
    {
        Play("button credits");
        Assert.True(Body("PanelCredits").activeSelf);
        Play("button back");
        Assert.False(Body("PanelCredits").activeSelf);
        Assert.Equal(2, Heard("sound 0"));
    }

    [Fact]
    public void PlayFadesAndLoadsTheGameASecondLater()
    {
        // After 45 frames the Menu is still loaded, and 10 more frames load the Game, so the
        // change falls between 0.9 and 1.1 seconds.
        Play("button play", "wait 0.9");
        Assert.Equal(1, Heard("sound 0"));
        Assert.False(Body("pAnim").activeSelf);
        Assert.Equal("out", Last("panelAnim"));
        Play("wait 0.2");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ExitFadesAndQuitsASecondLater()
    {
        Play("button exit", "wait 0.9");
        Assert.False(Engine.quit);
        Play("wait 0.2");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheGameWaitsBehindTheStartPanelUntilEscape()
    {
        // The host counts frames, not game time, so these waits still run while timeScale is 0.
        Play("button play", "wait 1.1", "key Escape", "wait 0.9");
        Assert.Equal("start", Last("StartPanel"));
        Assert.Equal(0, Time.timeScale);
        Play("wait 0.2");
        Assert.False(Body("StartPanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        InGame();
        Play("key Escape");
        Assert.False(Body("Grid").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Play("key Escape");
        Assert.False(Body("PausePanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ABlueSlimeStartsAndAnotherComesEverySpawnDelay()
    {
        InGame();
        Assert.Equal(TipoCreep.Blue, Slimes().Single().mType);
        Play("wait 20");
        Vector3 spawned = Slimes()[1].transform.position;
        Assert.Equal(spawned, GameManager.instancia.RePosition(spawned));
        Assert.Equal("2", Text("FP_Vivos"));
    }

    [Fact]
    public void ClickingASlimeShowsItsStats()
    {
        InGame();
        Play("wait 9");
        Creep slime = Selected();
        Play("wait 1");
        Assert.Equal("start", Last("buttonAnim"));
        Assert.Equal("blue", Last("avatarAnim"));
        Assert.Equal(slime.GetHambre(), Body("HUD_Hunger").GetComponent<Slider>().value);
        Assert.Equal("1", Text("HUD_dias"));
    }

    [Fact]
    public void ClickingTheEmptyBoardHidesTheStatsAndRightClicksMoveNothing()
    {
        InGame();
        Creep slime = Selected();
        // Moving one unit toward the centre keeps the point inside Fondo's box (|x| up to 2.5) and
        // clear of the slime's 1x1 box.
        Vector3 empty = slime.mPosition + new Vector3(slime.mPosition.x > 0 ? -1 : 1, 0, 0);
        Mouse("click", empty);
        Assert.Equal("out", Last("hudAnim"));
        Mouse("rightclick", empty);
        Assert.Contains(empty.ToString(), output.ToString());
        Assert.Empty(Triggers(slime));
    }

    [Fact]
    public void RightClickWalksTheSelectedSlimeToTheCellCentre()
    {
        InGame();
        Creep slime = Selected();
        // Pixel (20, 300) is world (-3.8, 0), which is outside Fondo's box, and it must start no
        // move.
        Play("rightclick 20 300");
        Assert.Empty(Triggers(slime));
        // The cell is on the opposite side at x ±2 with the mirrored y. The click lands 0.3 off on
        // each axis, yet the slime must end on the cell within Vector3's 1e-5 tolerance.
        Vector3 cell = new Vector3(slime.mPosition.x > 0 ? -2 : 2, -slime.mPosition.y, 0);
        Mouse("rightclick", cell + new Vector3(0.3f, -0.3f, 0));
        Play("wait 3");
        Assert.Equal(cell, slime.mPosition);
        Assert.Equal(new[] { "State_Move", "State_Idle" }, Triggers(slime));
    }

    [Fact]
    public void FeedingAddsHungerAndHealthButAFullSlimeIsRefused()
    {
        InGame();
        Creep slime = Selected();
        Play("button feed", "wait 25");
        Assert.Equal(1, Heard("sound 2"));
        int hunger = slime.GetHambre(), health = slime.GetSalud();
        Play("button feed");
        // The ranges allow a point of rounding: a feed adds about 20 hunger and 5 health, and a
        // third feed leaves hunger at 99 or 100.
        Assert.InRange(slime.GetHambre(), hunger + 19, hunger + 20);
        Assert.InRange(slime.GetSalud(), health + 4, health + 5);
        Play("button feed");
        Assert.InRange(slime.GetHambre(), 99, 100);
        Assert.Equal("38", Text("HUD_Fruits"));
    }

    [Fact]
    public void RestRefillsEnergyThenTheSlimeCanMove()
    {
        InGame();
        Creep slime = Selected();
        Play("button rest", "wait 26", "button rest");
        Assert.Equal(1, Heard("sound 2"));
        Assert.Equal(1, Heard("sound 8"));
        int moves = Triggers(slime).Count;
        // A right click just after the second rest must add no trigger within 2.5 seconds. One
        // made 3 seconds after that rest must start a move, with energy by then at 99 or 100.
        Play("rightclick 400 300", "wait 2.5");
        Assert.Equal(moves, Triggers(slime).Count);
        Play("wait 0.5", "rightclick 400 300");
        Assert.InRange(slime.GetEnergia(), 99, 100);
        Assert.Contains("State_Move", Triggers(slime).Skip(moves));
    }

    [Fact]
    public void ANeglectedSlimeDiesOnceAndIsRemoved()
    {
        InGame();
        Creep slime = Selected();
        Play("wait 73");
        // After 73 seconds of neglect the last trigger must be the dying one. Three seconds later
        // the slime compares equal to null, because Object's == treats a destroyed object as null.
        Assert.Equal("State_Dyin", Triggers(slime).Last());
        Play("wait 3");
        Assert.True(slime == null);
        Assert.Equal(1, Heard("sound 1"));
        Assert.Equal("1", Text("HUD_Deads"));
        Assert.Equal("out", Last("hudAnim"));
    }

    [Fact]
    public void ASlimeRestedInTimeDiesByItsHealthWithTheDyingSound()
    {
        InGame();
        Selected();
        Play("wait 26", "button rest", "wait 52");
        Assert.Equal(1, Heard("sound 4"));
        Assert.Equal(0, Heard("sound 1"));
    }

    [Fact]
    public void AnIdleSlimeWandersAfterItsPatience()
    {
        InGame();
        Creep slime = Slimes()[0];
        // The prefab's pacience is 10. There must be no trigger by 9.5 seconds, a move by 10.5
        // seconds, and exactly two triggers 5 seconds later.
        Play("wait 9.5");
        Assert.Empty(Triggers(slime));
        Play("wait 1");
        Assert.Equal("State_Move", Triggers(slime)[0]);
        Assert.Equal(slime.targetPosition, GameManager.instancia.RePosition(slime.targetPosition));
        Play("wait 5");
        Assert.Equal(2, Triggers(slime).Count);
    }

    [Fact]
    public void PEndsTheGameAndEscapeStartsAFreshOneFromTheMenu()
    {
        InGame();
        Play("wait 6");
        Selected();
        Play("button feed", "key P");
        Assert.Equal("start", Last("FinalPanel"));
        Assert.Equal(0, Time.timeScale);
        // Escape on the final panel must destroy the GameManager within 1.1 seconds. InGame then
        // starts again from the Menu, with 40 fruits and one slime.
        Play("key Escape", "wait 1.1");
        Assert.True(GameManager.instancia == null);
        InGame();
        Assert.Equal("40", Text("HUD_Fruits"));
        Assert.Single(Slimes());
    }

    [Fact]
    public void TheGameEndsAtThreeDeathsOrTenSlimes()
    {
        InGame();
        Play("wait 112");
        Assert.Null(Last("FinalPanel"));
        Play("wait 3");
        Assert.Equal("start", Last("FinalPanel"));
        // Host.Start resets the engine inside the test. With SpawnDelay 1, the second game must
        // end between 8.5 and 9.5 seconds.
        Host.Start();
        InGame();
        GameManager.instancia.SpawnDelay = 1;
        Play("wait 8.5");
        Assert.Null(Last("FinalPanel"));
        Play("wait 1");
        Assert.Equal("start", Last("FinalPanel"));
    }

    [Fact]
    public void EachPathTileShowsOneOfItsSprites()
    {
        Play("button play", "wait 1.1");
        PathRandom path = Body("Path0").GetComponent<PathRandom>();
        Assert.Contains(path.sprite.sprite, path.mSprite);
    }

    [Fact]
    public void ASelectedPlayerMovesItsMarkerToEachRightClick()
    {
        InGame();
        // Before the player is clicked, a right click makes no marker. After "click 750 550" hits
        // the player, only one marker remains from the two right clicks, placed at the last one:
        // pixel (310, 200), which is world (-0.9, -1).
        Play("rightclick 300 300");
        Assert.Null(Body("Point(Clone)"));
        Play("click 750 550", "rightclick 300 300", "rightclick 310 200");
        Assert.Equal(new Vector3(-0.9f, -1, 0), Engine.objects.Single(body => body.name == "Point(Clone)").transform.position);
        Play("wait 3");
        Assert.Equal(new Vector3(-0.9f, -1, 0), Body("Player").transform.position);
    }

    [Fact]
    public void GizmosDrawTheGridLines()
    {
        Play("button play", "wait 1.1", "gizmos");
        string lines = output.ToString();
        // Sixty-two lines must be drawn. Endpoints and colours are matched as the Gizmos stub
        // prints them: two decimals for points and three for colours.
        Assert.Equal(62, Regex.Matches(lines, "DrawLine").Count);
        Assert.Contains("(-15.00, 15.00, 0.00) RGBA(0.500, 0.500, 0.500, 1.000)", lines);
        Assert.Contains("(0.00, 15.00, 0.00) RGBA(0.625, 0.625, 0.625, 1.000)", lines);
        Assert.Contains("(15.00, 1.00, 0.00) RGBA(0.500, 0.500, 0.500, 0.250)", lines);
    }
}
