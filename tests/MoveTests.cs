/*
 * These tests cover how tiles slide and merge in each direction, the cap on merging set by
 * MaximumTileValue, moves on a board resized to 3 by 5, and the timing of the slide animation.
 * Moves come from GameScene.Play keys, and the boards are laid with SetBoard.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Moving the tiles and the rules it rests on.
/// </summary>
public sealed class MoveTests : GameTest
{
  //-------------------------------------------------------------------------------
  [Fact]
  public void MoveSlidesAndMergesTilesThenAddsATwo()
  {
    // In row 0 the two 2s join across the gap into a 4, and the 4 in row 1 slides to column 0.
    SetBoard("2 . 2 .", ". . . 4", ". . . .", ". . . .");
    Assert.True(GameScene.Play("a"));
    AssertBoard(true, "4 . . .", "4 . . .", ". . . .", ". . . .");
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void EachDirectionMergesEachPairOnce()
  {
    // Moving left, 2 2 2 2 gives 4 4 rather than 8. 2 . 2 4 gives 4 4, because the new 4 does not
    // merge again. The columns set is the rows set turned on its side, for up and down.
    string[] rows = { "2 2 2 2", "2 . 2 4", "4 4 8 8", ". . . ." };
    string[] columns = { "2 2 4 .", "2 . 4 .", "2 2 8 .", "2 4 8 ." };

    SetBoard(rows);
    GameScene.Play("a");
    AssertBoard(true, "4 4 . .", "4 4 . .", "8 16 . .", ". . . .");

    SetBoard(rows);
    GameScene.Play("d");
    AssertBoard(true, ". . 4 4", ". . 4 4", ". . 8 16", ". . . .");

    SetBoard(columns);
    GameScene.Play("w");
    AssertBoard(true, "4 4 8 .", "4 4 16 .", ". . . .", ". . . .");

    SetBoard(columns);
    GameScene.Play("s");
    AssertBoard(true, ". . . .", ". . . .", "4 4 8 .", "4 4 16 .");
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void TilesAtMaximumDoNotMergeAndAMoveThatChangesNothingDoesNothing()
  {
    StandardPuzzleMode.Current.MaximumTileValue = 8;
    // With the maximum at 8, the two 8s stay apart while the 4s join, which gives 8 8 8.
    SetBoard("8 8 4 4", ". . . .", ". . . .", ". . . .");
    GameScene.Play("a");
    AssertBoard(true, "8 8 8 .", ". . . .", ". . . .", ". . . .");

    SetBoard("2 4 . .", ". . . .", ". . . .", ". . . .");
    GameScene.Play("a");
    // Moving left changes nothing here, so no new tile appears.
    AssertBoard(false, "2 4 . .", ". . . .", ". . . .", ". . . .");
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void NonSquarePuzzleMovesAfterAResize()
  {
    Puzzle.InitPuzzle(3, 5);
    SetBoard("2 2 2 2 2", ". . . . .", "2 . . . 4");
    GameScene.Play("a");
    // On the 3 by 5 board, 2 2 2 2 2 moving left gives 4 4 2, and 2 . . . 4 gives 2 4.
    AssertBoard(true, "4 4 2 . .", ". . . . .", "2 4 . . .");

    SetBoard("2 . . . 4", "2 . . . .", ". . . . 4");
    // Moving down, column 0's two 2s join into a 4 and column 4's two 4s join into an 8 at the
    // bottom.
    GameScene.Play("s");
    AssertBoard(true, ". . . . .", ". . . . .", "4 . . . 8");
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void SlideIsAnimatedAndFasterWhenMovesFollowQuickly()
  {
    SetBoard("2 . . 2", ". . . .", ". . . .", ". . . .");
    var sliding = Puzzle.GetCell(0, 3).VisualTile;
    Input.PressKey(KeyCode.A);
    GameScene.RunFrames(2);

    // Mid-slide: the tile is on its way and the merged cell is not promoted yet.
    Assert.InRange(sliding.transform.position.x, 0.6f, 3.4f);
    Assert.Equal(2, Puzzle.GetCell(0, 0).Number);
    // The counter starts at 1, so the loop ran five frames before the lerp time reached 1. By then
    // cell (0,0) has become 4.
    int frames = 1;
    for (; PuzzleTile.SlidingMovementLerpTime < 1.0f; ++frames)
    {
      Host.RunFrame(GameScene.FrameTime);
    }

    Assert.Equal(6, frames);
    Assert.Equal(4, Puzzle.GetCell(0, 0).Number);

    // A second move right after the first one finishes its slide within three frames.
    Input.PressKey(KeyCode.D);
    GameScene.RunFrames(3);
    Assert.Equal(1.0f, PuzzleTile.SlidingMovementLerpTime);
  }
} // public sealed class MoveTests : GameTest
