/// <summary>
/// Represents a single cell in a Puzzle.
/// </summary>
/// <remarks>
/// A cell may be empty.  If the cell is not empty, it has a number which is the
/// same number as shown by the PuzzleTile object in the Puzzle at the given
/// row and column.
/// A cell that received a merge during a movement has its Count set to '2'
/// until the movement finishes, at which point its number is promoted and its
/// Count is set back to '1'.
/// </remarks>
public sealed class PuzzleCell
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// The value in this cell, if any.  This value may be zero.
  /// Non-zero values correspond to tiles placed in this cell.
  /// </summary>
  private int _number;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The tile in this cell, if any.  This value may be empty if the cell is not
  /// populated by a tile.
  /// If this value is not null, it is the same PuzzleTile object at the 
  /// corresponding (row, column) for this PuzzleCell.
  /// </summary>
  public PuzzleTile VisualTile;

  //-------------------------------------------------------------------------------
  public int Count;

  //-------------------------------------------------------------------------------
  #region Properties
  //-------------------------------------------------------------------------------
  /// <summary>
  /// The visual number in this cell.
  /// Setting this number updates the sprite of the tile in this cell, if any.
  /// A number of zero marks the cell as empty.
  /// </summary>
  public int Number
  {
    get
    {
      return _number;
    }
    set
    {
      _number = value;

      // Cells without a tile only store the value, so a number can be set before a tile is
      // attached.
      if (VisualTile != null)
      {
        VisualTile.SetFromNumber(value);
      }
    }
  }

    public bool Empty
    {
        get
        {
            return Number == 0;
        }
    }
  //-------------------------------------------------------------------------------
  #endregion
  //-------------------------------------------------------------------------------
  #region Methods
  //-------------------------------------------------------------------------------
  public void Reset()
  {
    // The tile is detached before Number is cleared, so resetting never calls SetFromNumber(0) on
    // it. The tile itself is left for the caller to despawn or reuse.
    this.VisualTile = null;
    this.Number = 0;
    // Count is 0 for empty cells. StandardPuzzleMode uses 1 for an occupied cell and 2 for one
    // merged during the current slide.
    this.Count = 0;
  }
  //-------------------------------------------------------------------------------
  #endregion
} // public sealed class PuzzleCell
