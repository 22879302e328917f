using System;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the game, with no saved PlayerPrefs, through the start's own scene.
/// </summary>
public abstract class GameTest
{
  //-------------------------------------------------------------------------------
  protected GameTest()
  {
    PlayerPrefs.DeleteAll();
    PlayerPrefs.Save();
    // Prefs are cleared and saved before the load, so no test sees a high score left by another.
    GameScene.Load();
  }

  //-------------------------------------------------------------------------------
  protected static Puzzle Puzzle
  {
    get
    {
      return StandardPuzzleMode.CurrentPuzzle;
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Starts a new game and lays the tiles given as rows of numbers, '.' for an empty cell.
  /// </summary>
  protected static void SetBoard(params string[] rows)
  {
    StandardPuzzleMode.Current.ResetGame();
    for (int row = 0; row < rows.Length; ++row)
    {
      string[] numbers = rows[row].Split(' ');
      for (int column = 0; column < numbers.Length; ++column)
      {
        if (numbers[column] != ".")
        {
          // FillCell places a 2, which is then overwritten with the wanted number.
          Puzzle.FillCell(row, column).Number = int.Parse(numbers[column]);
        }
      }
    }

    // Lets tiles reach their places before the test gives input.
    GameScene.RunFrames(GameScene.SettleFrames);
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Asserts that the board as drawn shows the expected rows, but for one new 2 in a cell expected empty
  /// when a new tile is due.
  /// </summary>
  protected static void AssertBoard(bool newTile, params string[] expected)
  {
    string[] drawn = GameScene.Draw().Split(Environment.NewLine);
    int newTiles = 0;
    for (int row = 0; row < expected.Length; ++row)
    {
      string[] want = expected[row].Split(' ');
      // Empty entries are dropped so that runs of spaces between drawn cells don't shift the
      // columns.
      string[] got = drawn[row].Split(' ', StringSplitOptions.RemoveEmptyEntries);
      for (int column = 0; column < want.Length; ++column)
      {
        // The new tile may land in any cell expected empty, so it is counted, not placed.
        if (want[column] == "." && got[column] == "2")
        {
          ++newTiles;
        }
        else
        {
          Assert.True(want[column] == got[column], "row " + row + " is " + drawn[row] + ", not " + expected[row]);
        }
      }
    }

    // Exactly one new tile after a move, none otherwise.
    Assert.Equal(newTile ? 1 : 0, newTiles);
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Hands each touch to a frame of its own, then lets the tiles settle.
  /// </summary>
  protected static void Touch(params (int finger, float x, float y, TouchPhase phase)[] touches)
  {
    foreach (var touch in touches)
    {
      Input.AddTouch(touch.finger, new Vector2(touch.x, touch.y), touch.phase);
      // One touch per frame, so each phase is read in a frame of its own.
      Host.RunFrame(GameScene.FrameTime);
    }

    GameScene.RunFrames(GameScene.SettleFrames);
  }
} // public abstract class GameTest
