/*
 * Drives the game through Program.Start and Program.Command and asserts on the status line each
 * call returns. Play resets the game and runs commands from a fresh start, while Go continues from
 * the current state, so tests alternate the two to check what changes between steps. Several tests
 * reach into live objects between commands, such as the GameManager's songs or the camera's
 * Animator.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test starts the game anew and plays it through the example's commands.
public class GameTests
{
    /// <summary>
    /// Aggregate keeps only the last command's line; Play seeds it with Start and Go with an empty
    /// string that is then dropped.
    /// </summary>
    static string Play(params string[] commands) => commands.Aggregate(Program.Start(), (_, command) => Program.Command(command));
    static string Go(params string[] commands) => commands.Aggregate("", (_, command) => Program.Command(command));

    // Puts both pieces on their ghosts, the sofa selected, and waits for the next room.
    static string[] finish = { "forward", "click 406 300", "forward", "wait 1.1", "click 400 300" };

    [Fact]
    public void PlayStartsRoomOne() => Assert.StartsWith("scene 1 |", Play("play"));

    [Fact]
    public void OneManagerPicksEachRoomsSongAndARepeatPlaysOn()
    {
        Play("play", "wait 5");
        AudioSource source = GameManager.instance.GetComponent<AudioSource>();
        // When rooms 2 and 3 report Only, the manager whose list was replaced is the one still
        // playing.
        GameManager.instance.songs = new[] { new AudioClip { name = "Only" } };
        Assert.StartsWith("scene 2 | song Only", Go(finish));
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.StartsWith("scene 3 | song Only", Go(finish));
        // AudioSource.time counts from the last Play, so a value over 1 s after the second finish,
        // which waits 1.1 s, means Play was not called again when room 3 loaded.
        Assert.True(source.time > 1);
    }

    [Fact]
    public void TitlePopsThenThePlayButton()
    {
        Assert.EndsWith("Play 0.00 | Title 0.00", Program.Start());
        Assert.EndsWith("Play 0.00 | Title 1.00", Go("wait 1.5"));
        Assert.EndsWith("Play 1.00 | Title 1.00", Go("wait 2"));
    }

    [Fact]
    public void TutorialShowsGhostsThenSelectsUnlessPicked()
    {
        // Between 4.9 s and 5.1 s the tutorial selects the sofa and shows the buttons; the two
        // spaces after selected mean an empty name.
        Assert.Matches(@"ghosts 0.00 \| selected  \|.* hidden", Play("play", "wait 4.9"));
        Assert.Matches(@"selected Sofa \| Sofa \(0, 0, 0\)\* .* shown", Go("wait 0.2"));
        Assert.Contains("ghosts 1.00", Go("wait 5"));
        Assert.Contains("selected Bed", Play("play", "click 406 300", "wait 5"));
    }

    /// <summary>
    /// A 200-pixel drag to the right moves the camera 25 units toward −x.
    /// </summary>
    [Fact]
    public void DragPansTheCamera() => Assert.Contains("camera (-25, 20, 0)", Play("play", "drag 400 300 600 300"));

    [Fact]
    public void TapSelectsAPieceAndEmptyFloorKeepsIt() =>
        Assert.Contains("selected Bed | Sofa (0, 0, 0) | Bed (6, 0, 0)*", Play("play", "wait 5", "click 406 300", "click 403 300"));

    [Fact]
    public void MovesGoOneCellUnlessBlocked()
    {
        Assert.Contains("Sofa (0, 0, 0)*", Play("play", "wait 5", "left", "right"));
        Assert.Contains("Sofa (6, 0, -6)*", Go("back", "right"));
    }

    [Fact]
    public void HintShowsGhostsAndHidesTheButtons()
    {
        Assert.Matches(@"ghosts 0.00 .* Sofa \(0, 0, 0\)\* .* hidden", Play("play", "wait 8", "ghosts", "back", "wait 5"));
        Assert.Matches(@"ghosts 1.00 .* Sofa \(0, 0, -6\)\* .* shown", Go("ghosts", "back", "wait 5"));
    }

    [Fact]
    public void AllPiecesOnGhostsLoadTheNextRoom()
    {
        // The two spaces after the camera position mean the Animator state is still null.
        Assert.Contains("(0, 20, 0)  |", Play("play", "wait 5", "forward", "wait 2"));
        Assert.Matches("^scene 1 .* CameraOut", Go("click 406 300", "forward", "wait 0.5"));
        // Clearing the state shows that CameraOut is not set again over the next 0.4 s.
        Camera.main.GetComponent<Animator>().state = "";
        Assert.DoesNotContain("CameraOut", Go("wait 0.4"));
        Assert.StartsWith("scene 2", Go("wait 0.1"));
    }

    [Fact]
    public void ResetReloadsTheRoom()
    {
        Assert.Contains("CameraOut", Play("play", "wait 5", "forward", "reset"));
        Assert.Matches(@"^scene 1 .*\(0, 20, 0\)  .* Sofa \(0, 0, 0\) ", Go("wait 1", "wait 0.1"));
    }

    [Fact]
    public void ExitShowsTheCredits() => Assert.Matches("^scene 6 .* Credits 1.00$", Play("play", "exit", "wait 2"));
}
