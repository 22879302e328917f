/*
 * These tests feed keys, touches and mouse clicks through Input and GameScene.Play, then check the
 * drawn board or single cells. Touch gives every touch a frame of its own and then lets the tiles
 * settle. With AssertBoard(true, ...), exactly one new 2 must turn up in a cell expected empty,
 * and with false none may.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The keyboard, touch and the board editor, and the rules they rest on.
/// </summary>
public sealed class InputTests : GameTest
{
  //-------------------------------------------------------------------------------
  [Fact]
  public void ArrowKeysMoveTheTiles()
  {
    // The board is laid again before each direction, so every key moves the same lone 2 from row
    // 1, column 1.
    string[] board = { ". . . .", ". 2 . .", ". . . .", ". . . ." };
    SetBoard(board);
    GameScene.Play("up");
    AssertBoard(true, ". 2 . .", ". . . .", ". . . .", ". . . .");
    SetBoard(board);
    GameScene.Play("right");
    AssertBoard(true, ". . . .", ". . . 2", ". . . .", ". . . .");
    SetBoard(board);
    GameScene.Play("down");
    AssertBoard(true, ". . . .", ". . . .", ". . . .", ". 2 . .");
    SetBoard(board);
    GameScene.Play("left");
    AssertBoard(true, ". . . .", "2 . . .", ". . . .", ". . . .");
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void KeyPressedTooSoonWaitsItsTurn()
  {
    SetBoard(". . . 2", ". . . .", ". . . .", ". . . .");
    Input.PressKey(KeyCode.D);
    Host.RunFrame(GameScene.FrameTime);
    // A comes one frame after D.
    Input.PressKey(KeyCode.A);
    GameScene.RunFrames(3);
    // Three frames later the A move has not yet taken the tile from column 3.
    Assert.Equal(2, Puzzle.GetCell(0, 3).Number);

    GameScene.RunFrames(10);
    // Ten frames on, the A move has run and the tile has reached column 0.
    Assert.Equal(2, Puzzle.GetCell(0, 0).Number);
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void SwipeMovesTheTiles()
  {
    SetBoard(". . . .", ". . . .", ". . . .", ". 2 . .");
    // The swipe raises y by 200, and the tile goes from the bottom row to the top, so rising touch
    // y moves the board up.
    Assert.True(GameScene.Play("swipe 200 100 200 300"));
    AssertBoard(true, ". 2 . .", ". . . .", ". . . .", ". . . .");
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void SwipeNeedsTheThresholdAndItsOwnFinger()
  {
    string[] board = { ". . . .", ". 2 . .", ". . . .", ". . . ." };
    SetBoard(board);
    // A drag of 10 pixels does nothing, while 11 pixels does. The threshold therefore lies above
    // 10 pixels.
    Touch((0, 100, 100, TouchPhase.Began), (0, 110, 100, TouchPhase.Moved));
    AssertBoard(false, board);
    Touch((0, 111, 100, TouchPhase.Moved));
    AssertBoard(true, ". . . .", ". . . 2", ". . . .", ". . . .");

    SetBoard(board);
    // With dx 30 and dy -40, the larger vertical part wins, and falling y moves the tiles down.
    Touch((0, 100, 100, TouchPhase.Began), (0, 130, 60, TouchPhase.Moved));
    AssertBoard(true, ". . . .", ". . . .", ". . . .", ". 2 . .");

    SetBoard(board);
    // After Ended, finger 0 moving without a new Began gives no swipe.
    Touch((0, 100, 100, TouchPhase.Began), (0, 100, 100, TouchPhase.Ended), (0, 300, 100, TouchPhase.Moved));
    AssertBoard(false, board);
    // Once a second finger has begun, finger 0's long drag gives no swipe either.
    Touch((0, 100, 100, TouchPhase.Began), (1, 100, 100, TouchPhase.Began), (0, 300, 100, TouchPhase.Moved));
    AssertBoard(false, board);
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void ClicksFillDoubleHalveAndEraseACell()
  {
    SetBoard(". . . .", ". . . .", ". . . .", ". . . .");
    // As the asserts show, the press at (250, 150) lands in row 1, column 2. A left click fills
    // the cell with 2 and then doubles it, and a right click halves it and then erases a 2.
    GameScene.Play("click 250 150");
    Assert.Equal(2, Puzzle.GetCell(1, 2).Number);
    GameScene.Play("click 250 150");
    Assert.Equal(4, Puzzle.GetCell(1, 2).Number);
    GameScene.Play("rclick 250 150");
    Assert.Equal(2, Puzzle.GetCell(1, 2).Number);
    GameScene.Play("rclick 250 150");
    AssertBoard(false, ". . . .", ". . . .", ". . . .", ". . . .");
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void ClickCapsAtMaximumAndIgnoresPressesOffTheBoard()
  {
    SetBoard("2048 . . .", ". . . .", ". . . .", ". . . .");
    // A click on the 2048 tile leaves it at 2048.
    GameScene.Play("click 50 50");
    AssertBoard(false, "2048 . . .", ". . . .", ". . . .", ". . . .");

    Puzzle.InitPuzzle(2, 3);
    // Both presses fall outside the 2 by 3 board, so nothing is filled.
    GameScene.Play("click 350 50");
    GameScene.Play("click 50 250");
    AssertBoard(false, ". . .", ". . .");
  }
} // public sealed class InputTests : GameTest
