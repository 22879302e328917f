/*
 * These tests start each run from a freshly loaded scene with empty PlayerPrefs, through GameTest.
 * They drive the game with GameScene.Play commands and with direct Puzzle calls, then check the
 * cells, the score label, the tile sprites and positions, and the gizmo lines. FindObjectsOfType
 * counts only components on active game objects, so a PuzzleTile count is a count of the tiles
 * still shown.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Starting a game, the tiles' visuals, the board's calls and its editor grid.
/// </summary>
public sealed class BoardTests : GameTest
{
  //-------------------------------------------------------------------------------
  [Fact]
  public void NewGameClearsTheBoardAndScoreAndPlacesTwoTiles()
  {
    // Moving left merges the two 2s into a 4, so the score is not zero before the new game begins.
    SetBoard("2 2 . .", ". . . .", ". . . .", ". . . .");
    GameScene.Play("a");
    Assert.Equal("4", GameScene.ScoreLabel.text);

    Assert.True(GameScene.Play("new"));
    Assert.Equal("0", GameScene.ScoreLabel.text);
    // Each cell must hold 0, 2 or 4, and exactly two cells must be filled.
    int tiles = 0;
    foreach (var cell in Puzzle.Cells)
    {
      Assert.Contains(cell.Number, new[] { 0, 2, 4 });
      tiles += cell.Empty ? 0 : 1;
    }

    Assert.Equal(2, tiles);
    // Two tiles are found, so the tile left over from the earlier merge is no longer on an active
    // game object.
    Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<PuzzleTile>().Length);
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void NewTileIsAFourOneTimeInTwenty()
  {
    // The fixed seed makes the count repeat from run to run. At one in twenty, 1000 draws expect
    // about 50 fours, and the range 30 to 70 allows for spread.
    UnityEngine.Random.InitState(20);
    int fours = 0;
    for (int i = 0; i < 1000; ++i)
    {
      Puzzle.Reset();
      fours += Puzzle.FillRandomCell_2or4().Number == 4 ? 1 : 0;
    }

    Assert.InRange(fours, 30, 70);
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void TilesAppearSlideVanishAndAreReused()
  {
    SetBoard(". . . .", ". . . .", ". . . .", ". . . .");
    var kept = Puzzle.FillCell(0, 0).VisualTile;
    var merged = Puzzle.FillCell(0, 3).VisualTile;
    Assert.Equal("Number_2", merged.GetComponent<SpriteRenderer>().sprite.name);
    // The tile in column 3 sits at x 3.5, and later at 0.5 in column 0. Together with the
    // CalculateTilePosition check below, column c is placed at x = c + 0.5 at the default size and
    // spacing.
    Assert.Equal(3.5f, merged.transform.position.x);

    // The column 3 tile slides onto kept, which then shows the 4 sprite, while the sliding tile is
    // deactivated.
    GameScene.Play("a");
    Assert.Equal("Number_4", kept.GetComponent<SpriteRenderer>().sprite.name);
    Assert.Equal(0.5f, merged.transform.position.x);
    Assert.False(merged.gameObject.activeSelf);

    // Filling another cell hands back that same deactivated tile and makes it active again.
    Assert.Same(merged, Puzzle.FillCell(3, 3).VisualTile);
    Assert.True(merged.gameObject.activeSelf);
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void BoardCallsWorkOnAnySize()
  {
    Puzzle.InitPuzzle(2, 3);
    Assert.Equal(6, Puzzle.Cells.Count);
    for (int i = 0; i < 6; ++i)
    {
      // Six fills fill the 2 by 3 board, so the seventh returns null.
      Assert.NotNull(Puzzle.FillRandomCell());
    }

    Assert.Null(Puzzle.FillRandomCell());
    Assert.Throws<IndexOutOfRangeException>(() => Puzzle.GetCell(2, 0));
    Assert.Throws<IndexOutOfRangeException>(() => Puzzle.GetCell(0, 3));
    // Row 1, column 2 gives (2.5, -1.5): rows go down the negative y axis.
    Assert.Equal(new Vector2(2.5f, -1.5f), Puzzle.CalculateTilePosition(1, 2));

    Puzzle.EraseCell(1, 2);
    Assert.True(Puzzle.GetCell(1, 2).Empty);
    Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<PuzzleTile>().Length);

    Puzzle.InitPuzzle(4, 4);
    Assert.Equal(16, Puzzle.Cells.Count);
    Assert.Empty(UnityEngine.Object.FindObjectsOfType<PuzzleTile>());

    // Setting 1000 reads back as 1024.
    StandardPuzzleMode.Current.MaximumTileValue = 1000;
    Assert.Equal(1024, StandardPuzzleMode.Current.MaximumTileValue);
  }

  //-------------------------------------------------------------------------------
  [Fact]
  public void EditorGridOutlinesEveryCell()
  {
    Puzzle.InitPuzzle(2, 3);
    // The cell pitch is 0.5 + 0.25 = 0.75. The 24 lines are four per cell for six cells.
    Puzzle.TileSize = 0.5f;
    Puzzle.TileSpacing = 0.25f;
    Host.DrawGizmos();

    Assert.Equal(24, Gizmos.Lines.Count);
    for (int cell = 0; cell < 6; ++cell)
    {
      // Here cell % 3 is the column and cell / 3 is the row. For example, cell 4 has its corner at
      // (0.75, -0.75).
      var corner = new Vector3(cell % 3 * 0.75f, cell / 3 * -0.75f, 0.0f);
      Assert.Equal(corner, Gizmos.Lines[4 * cell].from);
      Assert.Equal(corner, Gizmos.Lines[4 * cell + 3].to);
      for (int side = 0; side < 4; ++side)
      {
        var line = Gizmos.Lines[4 * cell + side];
        // |dx| + |dy| is the length of a side that runs straight across or down, compared to five
        // decimals.
        Assert.Equal(0.5f, Math.Abs(line.to.x - line.from.x) + Math.Abs(line.to.y - line.from.y), 5);
      }
    }
  }
} // public sealed class BoardTests : GameTest
