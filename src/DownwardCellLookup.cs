using UnityEngine;

/// <summary>
/// Adapts the horizontal cell lookup into a vertical cell lookup when orientated toward the bottom of the puzzle.
/// </summary>
/// <remarks>
/// This lookup must also decompose i to N..0 in its lookup.
/// 
/// The rows and columns are swapped, so that each lookup row is a puzzle
/// column scanned from the bottom up.
/// 
/// Reference diagram:
/// <code>
/// r = row being looked up
/// c = column being looked up
/// Columns := Puzzle.Rows
/// INPUT   OUTPUT
/// r,c     r,c
/// 0,0     3,0
/// 0,1     2,0
/// 0,2     1,0
/// 0,3     0,0
/// 1,0     3,1
/// 1,1     2,1
/// 1,2     1,1
/// 1,3     0,1
/// 2,0     3,2
/// 2,1     2,2
/// 2,2     1,2
/// 2,3     0,2
/// 3,0     3,3
/// 3,1     2,3
/// 3,2     1,3
/// 3,3     0,3
/// </code>
/// </remarks>
public sealed class DownwardCellLookup : IPuzzleCellLookup
{
  //-------------------------------------------------------------------------------
  private Puzzle _puzzle;

  //-------------------------------------------------------------------------------
  public DownwardCellLookup (Puzzle puzzle)
  {
    _puzzle = puzzle;
  }

  //-------------------------------------------------------------------------------
  public int Rows
  {
    get
    {
      // Each lookup row is one puzzle column, so there are as many lanes as puzzle columns.
      return _puzzle.Columns;
    }
  }

  //-------------------------------------------------------------------------------
  public int Columns
  {
    get
    {
      return _puzzle.Rows;
    }
  }

  //-------------------------------------------------------------------------------
  public PuzzleCell GetCell(int row, int column)
  {
    GetRealCellIndex(row, column, out row, out column);
    return _puzzle.GetCell(row, column);
  }

  //-------------------------------------------------------------------------------
  public void GetRealCellIndex(int row, int column, out int realRow, out int realColumn)
  {
    // Columns here is the puzzle's row count, so lookup column 0 is the bottom puzzle row. Example
    // with 4 puzzle rows: lookup (1, 0) gives puzzle (3, 1), and (1, 3) gives (0, 1).
    realRow = Columns - column - 1;
    realColumn = row;
  }
} // public sealed class DownwardCellLookup : IPuzzleCellLookup
