/*
 * xUnit tests that drive the whole game through Host.Load and Host.Do commands and check board
 * cells, label texts, layer states and console lines. Each test gets a fresh instance whose
 * constructor captures the console and wipes PlayerPrefs. Play lays down a board as a saved game
 * and resumes it, so a test can start from any position. Cell values are read back through
 * Host.Cell, labels through Label, and sounds and analytics events through Count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    /// <summary>
    /// Collects every console line written during the test; Count searches it for sound and event
    /// messages.
    /// </summary>
    private readonly StringWriter console = new StringWriter();

    public GameTests() {
        Console.SetOut(console);
        // DeleteAll also deletes PlayerPrefs.json, so a test starts with no saved game, items or
        // best combo.
        PlayerPrefs.DeleteAll();
    }

    //A new game (the day's items), then this board saved by the game and resumed. "m n v" a cube; the feeders
    //are 16 at the bottom and left, 64 at the top and right, doubled in even rows and columns.
    private static void Play(string board, bool newGame = true) {
        // With newGame false the first Load is skipped, so nothing is reset or refilled before the
        // board is saved. NoItemLeftChangesNothing relies on this to start with no items.
        if (newGame) {
            Host.Load();
        }
        List<GameObject> cubes = new List<GameObject>();
        for (int i = 1; i < 7; i++) {
            // Odd i gives 16 below and left and 64 above and right; even i doubles these to 32 and
            // 128.
            int v = i % 2 == 0 ? 2 : 1;
            cubes.AddRange(new[] { Cube(i, -1, 16 * v), Cube(-1, i, 16 * v), Cube(i, 8, 64 * v), Cube(8, i, 64 * v) });
        }
        foreach (string cube in board.Split(',', StringSplitOptions.RemoveEmptyEntries)) {
            // Each entry is "m n v". m is the horizontal index and n the vertical one, growing
            // upward, so "3 3 4" is a 4 that an "up" swipe moves to 3 6.
            int[] c = cube.Trim().Split(' ').Select(int.Parse).ToArray();
            cubes.Add(Cube(c[0], c[1], c[2]));
        }
        DataManager.instance.CubeToStringJson(cubes);
        Host.Load();
    }

    private static GameObject Cube(int m, int n, int v) {
        // For example, Cube(3, 3, 4) is named cube_(_3_3_)(Clone) and tagged nodetype_4.
        return new GameObject("cube_(_" + m + "_" + n + "_)(Clone)") { tag = "nodetype_" + v };
    }

    private static string Label(string name) {
        // Find sees only active objects, so this throws a NullReferenceException if the label or
        // any parent of it is inactive.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    private static lblTipsController Tips() {
        return GameObject.Find("lblTips").GetComponent<lblTipsController>();
    }

    private int Count(string line) {
        // Lines are compared whole after trimming, so "[sound] swipe" does not count "[sound]
        // swipe refused".
        return console.ToString().Split('\n').Count(l => l.Trim() == line);
    }

    /// <summary>
    /// Three 2s side by side on row 1, in columns 1 to 3.
    /// </summary>
    private const string triple = "1 1 2, 2 1 2, 3 1 2";

    [Fact]
    public void NewGameFillsDiagonalFeedersAndLabels() {
        Host.Load();
        Assert.All(Enumerable.Range(1, 6), i => Assert.NotEqual(0, Host.Cell(i, i)));
        Assert.Equal(30, Host.game.MaxtixItemsObj.transform.childCount);
        Assert.Equal(new[] { "0", "1", "1000", "0", "1" }, new[] { "lblScore", "lblLevel", "lblTarget", "lblStep", "lbltxtitem02" }.Select(Label));
        Assert.Equal(Tips().basicControl, Label("lblTips"));
        Assert.NotNull(GameObject.Find("Canvas/ButtonGroup/btnReward"));
    }

    [Fact]
    public void ResumeRebuildsTheSavedGame() {
        Host.Load();
        Host.Do("up");
        string board = Host.Board();
        Host.Load();
        Assert.Equal(board, Host.Board());
        Assert.Equal("1", Label("lblStep"));
    }

    /// <summary>
    /// For "up", the 4 at 3 3 slides to the top at 3 6, and the bottom feeder of column 3 (odd, so
    /// 16) enters at 3 5. Empty column 1 lets its 16 feeder cross all the way to 1 8.
    /// </summary>
    [Theory]
    [InlineData("up", 3, 6, 3, 5, 1, 8, 16)]
    [InlineData("down", 3, 1, 3, 2, 1, -1, 64)]
    [InlineData("left", 1, 3, 2, 3, -1, 1, 64)]
    [InlineData("right", 6, 3, 5, 3, 8, 1, 16)]
    public void SwipeSlidesAndLetsTheFeedersIn(string swipe, int m, int n, int feederM, int feederN, int crossedM, int crossedN, int feeder) {
        Play("3 3 4");
        Host.Do(swipe);
        Assert.Equal(4, Host.Cell(m, n));
        Assert.Equal(feeder, Host.Cell(feederM, feederN));
        Assert.Equal(feeder, Host.Cell(crossedM, crossedN));//the feeder of an empty line crosses it
        Assert.Equal("1", Label("lblStep"));
        Assert.Equal(1, Count("[sound] swipe"));
    }

    [Fact]
    public void SwipeIsRefusedWhileLocked() {
        Play("3 3 4");
        // Selecting item2 locks the board, so the swipe below is refused and no step is counted.
        Host.Do("item2");
        Host.Do("up");
        Assert.Equal(4, Host.Cell(3, 3));
        Assert.Equal("0", Label("lblStep"));
        Assert.Equal(1, Count("[sound] swipe refused"));
    }

    [Fact]
    public void ThreeOfANumberMergeIntoTheDouble() {
        Play(triple);
        Host.Do("down");
        Assert.Equal(4, Host.Cell(3, 1));
        Assert.Equal(64, Host.Cell(1, 1));//the gap is closed
        // 6 is 2+2+2, the three merged cubes; the chain test adds 4+4+4 for 18.
        Assert.Equal("6", Label("lblScore"));
        Assert.Equal("+6", Label("lblAddScore"));
        Assert.Equal(3, Count("[sound] merge 1"));
        // Reloading refreshes the best-combo label, which shows the single round of this merge.
        Host.Load();
        Assert.Equal("1", Label("lblBestTips"));
    }

    [Fact]
    public void ChainMergeCountsASecondComboRound() {
        // After the first merge, the 4s at the top of columns 1 and 2 fall beside the new 4 at 3 1
        // and merge into an 8 as a second round.
        Play(triple + ", 1 8 4, 2 8 4");
        Host.Do("down");
        Assert.Equal(8, Host.Cell(3, 1));
        Assert.Equal("18", Label("lblScore"));
        Assert.Equal(3, Count("[sound] merge 2"));
        Assert.Equal(2, DataManager.instance.getBestCombo());
    }

    [Fact]
    public void BestComboOnlyRises() {
        DataManager.instance.BestComboChangeOrNot(3);
        DataManager.instance.BestComboChangeOrNot(1);
        Assert.Equal(3, DataManager.instance.getBestCombo());
    }

    [Fact]
    public void FullBoardIsGameOver() {
        // (m+n) even gives 2 and odd gives 4, so no two neighbours are alike; 1 6 is the only
        // hole.
        Play(string.Join(",", from m in Enumerable.Range(1, 6) from n in Enumerable.Range(1, 6) where m != 1 || n != 6
                              select m + " " + n + " " + ((m + n) % 2 == 0 ? 2 : 4)));
        Host.Do("down");
        Assert.True(Host.game.gameoverLayer.activeSelf);
        Host.Do("up");
        Assert.Equal(1, Count("[sound] swipe refused"));
    }

    [Fact]
    public void EmptiedBoardIsRefilled() {
        Play("");
        Host.Do("up");
        Assert.All(Enumerable.Range(1, 6), i => Assert.NotEqual(0, Host.Cell(i, i)));
    }

    [Fact]
    public void ReachingTheTargetPassesTheLevel() {
        Play(triple);
        // 995 plus the 6 from this merge reaches the 1000 target of level 1.
        DataManager.instance.setNowScore(995);
        Host.Do("down");
        Assert.True(Host.game.levelpassedLayer.activeSelf);
        Assert.Equal(new[] { "2", "2000", "Level 2", "2000" }, new[] { "lblLevel", "lblTarget", "lblLevelTips", "lblTargetvalue" }.Select(Label));
    }

    [Fact]
    public void First512IsAnEventOnceEver() {
        Play("1 1 256, 2 1 256, 3 1 256");
        Host.Do("down");
        Assert.Equal(512, Host.Cell(3, 1));
        // The second Play keeps the saved data of the first, so the 512 event is counted only once
        // across both merges.
        Play("1 1 256, 2 1 256, 3 1 256", false);
        Host.Do("down");
        Assert.Equal(1, Count("[Umeng] event 512"));
    }

    [Fact]
    public void Record131072OpensTheSecondLayer() {
        Play("1 1 65536, 2 1 65536, 3 1 65536");
        Host.Do("down");
        Assert.True(Host.game.levelpassedLayer2.activeSelf);
        Assert.Equal(1, Count("[Umeng] event 131072"));
    }

    [Fact]
    public void BrushMakesEvery4To16A2() {
        Play("1 1 4, 2 2 8, 3 3 16, 4 4 32");
        Host.Do("item1");
        Assert.Equal(new[] { 2, 2, 2, 32 }, Enumerable.Range(1, 4).Select(i => Host.Cell(i, i)));
        Assert.Equal("0", Label("lbltxtitem01"));
        Assert.Equal(Tips().item01Tips, Label("lblTips"));
    }

    /// <summary>
    /// A 3-by-3 block over columns and rows 2 to 4 alternating 2 and 4, plus an 8 apart at 5 5.
    /// </summary>
    private const string block = "2 2 2, 3 2 4, 4 2 2, 2 3 4, 3 3 2, 4 3 4, 2 4 2, 3 4 4, 4 4 2, 5 5 8";

    [Fact]
    public void BombClearsACubeAndItsNeighboursButNotAFeeder() {
        Play(block);
        Host.Do("item2");
        // A tap on a feeder does not use the bomb, which stays armed for the next tap.
        Host.Do("tap -1 3");
        Assert.Equal(16, Host.Cell(-1, 3));
        Host.Do("tap 3 3");
        Assert.Equal(0, Enumerable.Range(2, 3).Sum(m => Enumerable.Range(2, 3).Sum(n => Host.Cell(m, n))));
        Assert.Equal(8, Host.Cell(5, 5));
        Assert.Equal("0", Label("lbltxtitem02"));
        Assert.False(Host.game.btnItem02.GetComponent<btnController>().selectedState.activeSelf);
        Host.Load();
        Assert.Equal(0, Enumerable.Range(2, 3).Sum(m => Enumerable.Range(2, 3).Sum(n => Host.Cell(m, n))));
    }

    [Fact]
    public void BombTapOnNothingCancels() {
        Play(block);
        Host.Do("item2");
        // 6 6 is empty, so this tap cancels the bomb and the later tap at 3 3 changes nothing.
        Host.Do("tap 6 6");
        Host.Do("tap 3 3");
        Assert.Equal(2, Host.Cell(3, 3));
        Assert.Equal("1", Label("lbltxtitem02"));
        Assert.False(Host.game.btnItem02.GetComponent<btnController>().selectedState.activeSelf);
    }

    [Fact]
    public void HammerBreaksOneCube() {
        Play(block);
        Host.Do("item3");
        Host.Do("tap 3 3");
        Assert.Equal(0, Host.Cell(3, 3));
        Assert.Equal(4, Host.Cell(3, 2));
        Assert.Equal("0", Label("lbltxtitem03"));
        Assert.False(Host.game.btnItem03.GetComponent<btnController>().selectedState.activeSelf);
        Host.Load();
        Assert.Equal(0, Host.Cell(3, 3));
    }

    [Theory]
    [InlineData("item1")]
    [InlineData("item2")]
    [InlineData("item3")]
    public void NoItemLeftChangesNothing(string item) {
        Play("3 3 4", false);
        Host.Do(item);
        Host.Do("tap 3 3");
        Assert.Equal(4, Host.Cell(3, 3));
        Assert.Equal(Tips().item04Tips, Label("lblTips"));
    }

    [Fact]
    public void ItemsAreRefilledOnceADay() {
        Host.Load();
        Host.Do("item1");
        // Saving an empty board and loading on the same day gives no new items, so the used brush
        // stays at 0.
        DataManager.instance.CubeToStringJson(new List<GameObject>());
        Host.Load();
        Assert.Equal("0", Label("lbltxtitem01"));
        // Backdating itemDay by one day makes the next Load refill the item.
        PlayerPrefs.SetString("itemDay", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        DataManager.instance.CubeToStringJson(new List<GameObject>());
        Host.Load();
        Assert.Equal("1", Label("lbltxtitem01"));
    }
}
