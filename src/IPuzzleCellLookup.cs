/// <summary>
/// Provides a method for retrieving a PuzzleCell from a Puzzle.
/// </summary>
/// <remarks>
/// The player has 4 movement directions.  Left corresponds to a horizontal
/// traversal from right to left, right corresponds to a horizontal traversal
/// from left to right, up corresponds to a vertical traversal from bottom to
/// top, and down corresponds to a vertical traversal from top to bottom.
/// 
/// The player is only ever moving in one direction at a time.  That is, they
/// cannot move up and right.
/// 
/// Each lookup presents the puzzle such that scanning a row from column 0 to
/// the last column visits the cells in the order the tiles should move: the
/// cell at column 0 is the one nearest to the edge the tiles move toward.
/// </remarks>
interface IPuzzleCellLookup
{
  // Translates a row and column of this lookup into the row and column of the
  // underlying puzzle.
  void GetRealCellIndex(int row, int column, out int realRow, out int realColumn);

  // Returns the puzzle cell at the given row and column of this lookup.
  PuzzleCell GetCell(int row, int column);

  // The number of rows this lookup has available for scanning.
  int Rows { get; }

  // The number of columns this lookup has available for scanning.
  int Columns { get; }
}
