/*
 * These tests check the score and high score labels, that the high score lasts through PlayerPrefs
 * across a scene reload, the game-over message written to the console, and CanPlayerMakeMove on
 * full boards.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The score, the high score and game over, and the rules they rest on.
/// </summary>
public sealed class ScoreTests : GameTest
{
  //-------------------------------------------------------------------------------
  [Fact]
  public void MergesScoreAndTheHighScoreOutlivesTheRun()
  {
    SetBoard("2 2 4 4", ". . . .", ". . . .", ". . . .");
    GameScene.Play("a");
    // 2 + 2 and 4 + 4 score 4 + 8 = 12.
    Assert.Equal("12", GameScene.ScoreLabel.text);
    Assert.Equal("12", GameScene.HighScoreLabel.text);

    GameScene.Play("new");
    Assert.Equal("0", GameScene.ScoreLabel.text);
    Assert.Equal("12", GameScene.HighScoreLabel.text);

    PlayerPrefs.Save(); // as the start does on quit
    // Reloading reads the saved prefs. Only the GameTest constructor clears them.
    GameScene.Load();
    Assert.Equal("12", GameScene.HighScoreLabel.text);
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void LastMoveSavesAndTellsThePlayMakerFsm()
  {
    SetBoard("4 4 2 8", "2 16 32 64", "8 4 2 16", "2 16 32 64");
    var standardOutput = Console.Out;
    var output = new StringWriter();
    // The console is captured to catch the message, and it is put back in the finally block so
    // that later output is not lost.
    Console.SetOut(output);
    try
    {
      GameScene.Play("a");
    }
    finally
    {
      Console.SetOut(standardOutput);
    }

    // 4 4 2 8 becomes 8 2 8, scoring 8, and the new 2 fills the last empty cell. After that, no
    // neighbours match.
    AssertBoard(true, "8 2 8 .", "2 16 32 64", "8 4 2 16", "2 16 32 64");
    Assert.Contains("\"Puzzle / OnGameOver\"", output.ToString());
    GameScene.Load();
    // The high score of 8 survives a reload even though this test never calls PlayerPrefs.Save.
    Assert.Equal("8", GameScene.HighScoreLabel.text);
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void FullBoardHasAMoveOnlyWhileTwoNeighboursCanMerge()
  {
    // The 16 at row 2, column 3 touches the 16s above and below it.
    SetBoard("2 4 2 4", "8 16 8 16", "2 4 2 16", "8 16 8 16");
    Assert.True(StandardPuzzleMode.Current.CanPlayerMakeMove());

    SetBoard("2 4 2 2", "8 16 8 16", "2 4 2 4", "8 16 8 16");
    Assert.True(StandardPuzzleMode.Current.CanPlayerMakeMove());

    // No two neighbours are equal here.
    SetBoard("2 4 2 4", "8 16 8 16", "2 4 2 4", "8 16 8 16");
    Assert.False(StandardPuzzleMode.Current.CanPlayerMakeMove());

    // Pairs of 2048 sit side by side and one above the other, yet there is no move, since tiles at
    // the maximum do not merge.
    SetBoard("2048 2048 2 4", "8 16 8 2048", "2 4 2 2048", "8 16 8 16");
    Assert.False(StandardPuzzleMode.Current.CanPlayerMakeMove());
  }
} // public sealed class ScoreTests : GameTest
