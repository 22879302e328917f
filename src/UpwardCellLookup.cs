/// <summary>
/// Adapts the horizontal cell lookup when orientated toward the top of the puzzle.
/// </summary>
/// <remarks>
/// The rows and columns are swapped, so that each lookup row is a puzzle
/// column scanned from the top down.
/// 
/// Reference diagram:
/// <code>
/// r = row being looked up
/// c = column being looked up
/// INPUT   OUTPUT
/// r,c     r,c
/// 0,0     0,0
/// 0,1     1,0
/// 0,2     2,0
/// 0,3     3,0
/// 1,0     0,1
/// 1,1     1,1
/// 1,2     2,1
/// 1,3     3,1
/// 2,0     0,2
/// 2,1     1,2
/// 2,2     2,2
/// 2,3     3,2
/// 3,0     0,3
/// 3,1     1,3
/// 3,2     2,3
/// 3,3     3,3
/// </code>
/// </remarks>
public sealed class UpwardCellLookup : IPuzzleCellLookup
{
  //-------------------------------------------------------------------------------
  private Puzzle _puzzle;

  //-------------------------------------------------------------------------------
  public UpwardCellLookup(Puzzle puzzle)
  {
    _puzzle = puzzle;
  }

  //-------------------------------------------------------------------------------
  public int Rows
  {
    get
    {
      // One lane per puzzle column, each as long as the puzzle has rows.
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
    // A plain transpose: lookup row r is puzzle column r and lookup column c is puzzle row c, so
    // each lane starts at the top row. Example: lookup (2, 1) gives puzzle (1, 2).
    realRow = column;
    realColumn = row;
  }
} // public sealed class UpwardCellLookup : IPuzzleCellLookup
