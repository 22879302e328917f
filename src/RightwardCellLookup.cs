using UnityEngine;

/// <summary>
/// Adapts the horizontal cell lookup when orientated toward the right of the puzzle.
/// </summary>
/// <remarks>
/// This lookup must decompose the cell traversal from 0..N to N..0.  Simply put
/// in C# terms, this would mean going from:
///   `for (int i = 0; i < N; ++i)`
/// to: 
///   `for (int i = N - 1; i >= 0; --i)`
/// </remarks>
public sealed class RightwardCellLookup : IPuzzleCellLookup
{
  //-------------------------------------------------------------------------------
  private Puzzle _puzzle;

  //-------------------------------------------------------------------------------
  public RightwardCellLookup(Puzzle puzzle)
  {
    _puzzle = puzzle;
  }

  //-------------------------------------------------------------------------------
  public int Rows
  {
    get
    {
      // Rows and columns are unchanged; only the scan order within a row flips.
      return _puzzle.Rows;
    }
  }

  //-------------------------------------------------------------------------------
  public int Columns
  {
    get
    {
      return _puzzle.Columns;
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
    realRow = row;
    // Mirrors columns so lookup column 0 is the rightmost puzzle column. Example with 4 columns:
    // lookup column 0 is puzzle column 3, and lookup column 3 is puzzle column 0.
    realColumn = Columns - column - 1;
  }
} // public sealed class RightwardCellLookup : IPuzzleCellLookup
