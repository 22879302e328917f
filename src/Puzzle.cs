using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Provides methods for constructing puzzles, generating events, and querying state.
/// </summary>
public class Puzzle : MonoBehaviour, IPuzzleCellLookup
{
  //-------------------------------------------------------------------------------
  [SerializeField]
  private float _tileSpacing;

  /// <summary>
  /// Serialized so the cells persist with the scene. InitDataStructure replaces the array when its
  /// length no longer equals Rows * Columns, and it fills any null entries.
  /// </summary>
  [SerializeField]
  private PuzzleCell[] _cells;

  /// <summary>
  /// Wraps _cells itself, so it must be rebuilt whenever _cells is reassigned.
  /// </summary>
  private ReadOnlyCollection<PuzzleCell> _cellsReadOnly;
  /// <summary>
  /// Reused by every GetEmptyCells call instead of allocating a list per fill.
  /// </summary>
  private List<int> _emptyCellIndices;
  private ReadOnlyCollection<int> _emptyCellIndicesReadOnly;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The number of rows in this puzzle.
  /// </summary>
  /// <see cref="Columns"/>
  [SerializeField]
  private int _rows = 4;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The number of columns in this puzzle.
  /// </summary>
  /// <see cref="Rows"/>
  [SerializeField]
  private int _columns = 4;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The size of tiles on this puzzle.
  /// </summary>
  [SerializeField]
  private float _tileSize = 1.0f;

  //-------------------------------------------------------------------------------
  void IPuzzleCellLookup.GetRealCellIndex(int row, int column, out int realRow, out int realColumn)
  {
    // The puzzle is its own leftward lookup: lookup coordinates are puzzle coordinates, and
    // scanning a row from column 0 moves tiles toward the left edge.
    realRow = row;
    realColumn = column;
  }

  //-------------------------------------------------------------------------------
  #region Properties
  //-------------------------------------------------------------------------------
  /// <summary>
  /// The number of rows in this puzzle.
  /// </summary>
  public int Rows
  {
    get { return _rows; }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The number of columns in this puzzle.
  /// </summary>
  public int Columns
  {
    get { return _columns; }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The total number of cell in this puzzle.
  /// </summary>
  public int CellCount
  {
    get
    {
      return _rows * _columns;
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Gets or sets the size of tiles that make up this puzzle.
  /// </summary>
  public float TileSize
  {
    get
    {
      return this._tileSize;
    }
    set
    {
      this._tileSize = value;
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Gets or sets the spacing between adjacent puzzle tiles.
  /// </summary>
  public float TileSpacing
  {
    get
    {
      return _tileSpacing;
    }
    set
    {
      _tileSpacing = value;
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Gets the sum of the size and spacing between adjacent puzzle tiles.
  /// </summary>
  public float TileSpan
  {
    get
    {
      return this._tileSize + this._tileSpacing;
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Estimates the local position for the Puzzle tile at the specified row and
  /// column.
  /// </summary>
  /// <param name="row">The row in the puzzle.</param>
  /// <param name="column">The column in the puzzle.</param>
  /// <returns>
  /// The position of the tile at the given row and column.
  /// </returns>
  public Vector2 CalculateTilePosition(int row, int column)
  {
    Vector2 pos;
    // Returns the tile centre in local space, with x growing to the right and rows going down as
    // negative y. Example: size 1 and spacing 0.1 give a span of 1.1, so (row 2, column 1) is at
    // (1.6, -2.7).
    pos.x = column * TileSpan + (TileSize / 2.0f);
    pos.y = row * -TileSpan - (TileSize / 2.0f);
    return pos;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Returns a read-only list of all cells in the puzzle.
  /// </summary>
  public IList<PuzzleCell> Cells
  {
    get
    {
      return _cellsReadOnly;
    }
  }

  //-------------------------------------------------------------------------------
  #endregion
  //-------------------------------------------------------------------------------
  #region Utility

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Checks if the given row/column pair exist.
  /// </summary>
  /// <param name="row">The row to verify (non-negative)</param>
  /// <param name="column">The column to verify (non-negative)</param>
  ///
  /// <returns>
  /// <c>true</c> if the specified row and column are within 0 to (N-1)
  /// where N is the number of rows/columns in the puzzle; otherwise
  /// <c>false</c>.
  /// </returns>
  public bool IsInBounds(int row, int column)
  {
    // The non-short-circuit & evaluates all four comparisons; for plain int comparisons the result
    // equals that of &&.
    return row >= 0 &
           column >= 0 &
           row < Rows &
           column < Columns;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Estimates an index for the tile in the linear array of tiles using the specified row and column.
  /// </summary>
  /// <remarks>
  /// The linear array defining all tiles in this puzzle is expected to always be
  /// packed such that it contains 'Rows * Columns' tiles.
  /// 
  /// Tiles are placed in the array in row order such that the tile at (0,0) is
  /// always at index 0, and the tile at (5,4) is at index (10 * 5) + 4 = 54
  /// on a 10x10 puzzle.
  /// </remarks>
  /// <param name="row">The row index of the tile being looked up.</param>
  /// <param name="column">The column index of the tile being looked up.</param>
  /// <returns>
  /// The zero-based index of the tile at the specified row and column in the
  /// linear array of tiles in this puzzle.
  /// </returns>
  private int IndexFromCell(int row, int column)
  {
    if (!IsInBounds(row, column))
    {
      throw new IndexOutOfRangeException(
        String.Format("Tile index ({0}, {1}) is out of bounds!", row, column));
    }

    // Row-major: with 4 columns, (2, 3) maps to index 11.
    return (row * Columns) + column;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Returns the tile at the specified row and column in this puzzle.
  /// </summary>
  /// <param name="row">The row index of the tile being looked up.</param>
  /// <param name="column">The column index of the tile being looked up.</param>
  /// <returns>The puzzle tile at (row, column).</returns>
  /// <exception cref="IndexOutOfRangeException">
  /// Thrown when (row, column) are less than 0 or greater than N-1, where N is
  /// the number of rows or columns in the puzzle.
  /// </exception>
  public PuzzleCell GetCell(int row, int column)
  {
    return _cells[IndexFromCell(row, column)];
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Initializes the raw data structures backing this Puzzle's cell concept.
  /// </summary>
  private void InitDataStructure()
  {
    int cellCount = CellCount;
    // A resize discards every existing cell, while an unchanged size keeps the same PuzzleCell
    // objects.
    if (_cells == null ||
        _cells.Length != cellCount)
    {
      _cells = new PuzzleCell[cellCount];
      // The old wrapper still points at the previous array, so it is dropped here and rebuilt
      // below.
      _cellsReadOnly = null;
    }

    if (_cellsReadOnly == null)
    {
      _cellsReadOnly = new ReadOnlyCollection<PuzzleCell>(_cells);
    }

    // Serialized or newly allocated arrays may hold null entries; every slot gets a cell so later
    // code can dereference any index.
    for (int i = 0; i < cellCount; ++i)
    {
      if (_cells[i] == null)
      {
        _cells[i] = new PuzzleCell();
      }
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Returns a list of the indices of all currently empty cells in the Puzzle.
  /// </summary>
  /// <returns>
  /// A list of indices corresponding to indices in the array format used by the
  /// cells structure in this class.
  /// 
  /// Use 'i / Columns' and 'i % Columns' to recover the 
  /// corresponding (row, column) pair for the cell at index 'i'.
  /// 
  /// The list returned by this method may be empty, indicating there are no 
  /// currently available cells, if the puzzle is full.
  /// </returns>
  private IList<int> GetEmptyCells()
  {
    if (_emptyCellIndices == null)
    {
      _emptyCellIndices = new List<int>();
      _emptyCellIndicesReadOnly = new ReadOnlyCollection<int>(_emptyCellIndices);
    }

    // The returned view aliases this shared list, so its contents are only valid until the next
    // call.
    _emptyCellIndices.Clear();

    for (int i = 0; i < _cells.Length; ++i)
    {
      // Indices follow the row-major layout of IndexFromCell.
      if (_cells[i].Empty == true)
      {
        _emptyCellIndices.Add(i);
      }
    }

    return _emptyCellIndicesReadOnly;
  }
  //-------------------------------------------------------------------------------
  #endregion
  //-------------------------------------------------------------------------------
  #region MonoBehaviour

  //-------------------------------------------------------------------------------
  public Transform transform { get; private set; }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  void Awake()
  {
    // Caches the Transform; this property hides Component.transform on this class.
    this.transform = this.gameObject.transform;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  void Start()
  {
    // Uses the serialized _rows and _columns, so the inspector values decide the starting size.
    this.InitPuzzle(Rows, Columns);
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  void OnDrawGizmos()
  {
    // Draws each cell outline from its top-left corner: top, right, bottom, then left edge. Rows
    // step down in negative y, matching CalculateTilePosition less half a tile.
    Vector2 cell;
    Vector2 a, b;
    for (int row = 0; row < Rows; ++row)
    {
      cell.y = row * -TileSpan;

      for (int column = 0; column < Columns; ++column)
      {
        cell.x = column * TileSpan;
        a = cell;

        b.y = a.y;
        b.x = a.x + TileSize;
        Gizmos.DrawLine(a, b);
        a = b;

        b.y -= TileSize;
        Gizmos.DrawLine(a, b);
        a = b;

        b.x -= TileSize;
        Gizmos.DrawLine(a, b);
        a = b;

        b.y += TileSize;
        Gizmos.DrawLine(a, b);
      }
    }
  }
  //-------------------------------------------------------------------------------
  #endregion
  //-------------------------------------------------------------------------------
  #region Gameplay

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Initializes the puzzle using the given number of rows and columns.
  /// </summary>
  /// <param name="rows">The number of rows for the newly initialized puzzle.</param>
  /// <param name="columns">The number of columns for the newly initialized puzzle.</param>
  public void InitPuzzle(int rows, int columns)
  {
    this._rows = rows;
    this._columns = columns;

    // The cell array must match the new size before Reset iterates over _cells.
    InitDataStructure();

    this.Reset();
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Resets the puzzle cells and despawns all tiles.
  /// </summary>
  public void Reset()
  {
    // PuzzleCell.Reset drops each tile reference without despawning it; DespawnAll below returns
    // every pooled tile at once.
    foreach (var cell in _cells)
    {
      cell.Reset();
    }

    PuzzleTile.DespawnAll();

    // A lerp time of 1 means no slide is in progress, which StandardPuzzleMode treats as idle.
    PuzzleTile.SlidingMovementLerpTime = 1.0f;
  }
  //-------------------------------------------------------------------------------
  /// <summary>
  /// Takes the cell at (row, column) and fills it with a new tile, valued by 2.
  /// </summary>
  /// <param name="row">The row of the tile to fill.</param>
  /// <param name="column">The column of the tile to fill.</param>
  /// <returns>The output PuzzleTile tile instance.</returns>
  public PuzzleCell FillCell(int row, int column)
  {
    // The cell is not checked for emptiness, so callers pick an empty one. GetCell throws
    // IndexOutOfRangeException outside the puzzle.
    var cell = GetCell(row, column);
    cell.VisualTile = PuzzleTile.Spawn(this.transform, CalculateTilePosition(row, column));
    // Set after the tile is assigned so the setter also updates the tile's sprite.
    cell.Number = 2;

    return cell;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Fills a random empty cell in the puzzle.
  /// </summary>
  /// <returns>The registered PuzzleCell instance.</returns>
  public PuzzleCell FillRandomCell()
  {
    IList<int> emptyCells = GetEmptyCells();
    // A full puzzle returns null and fills nothing.
    if (emptyCells.Count == 0)
    {
      return null;
    }

    // The int overload of Random.Range excludes the upper bound, so every empty index can be
    // picked.
    int emptyCellIndex = UnityEngine.Random.Range(0, emptyCells.Count);
    int cellIndex = emptyCells[emptyCellIndex];
    // Example with 4 columns: index 9 is row 2, column 1.
    int row = cellIndex / Columns;
    int column = cellIndex % Columns;
    return this.FillCell(row, column);
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Fills a random empty cell in the puzzle.
  /// </summary>
  /// <remarks>
  /// This implementation gives the filled cell a PuzzleCell.Number of 4 with a
  /// chance of 1 in 20, and a PuzzleCell.Number of 2 otherwise.
  /// </remarks>
  /// <returns>The registered PuzzleCell instance.</returns>
  public PuzzleCell FillRandomCell_2or4()
  {
    var cell = this.FillRandomCell();
    // Range(0, 20) yields 0 through 19, so 0 comes up 1 time in 20. Setting Number also updates
    // the tile's sprite.
    if (cell != null && UnityEngine.Random.Range(0, 20) == 0)
    {
      cell.Number = 4;
    }

    return cell;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Erases the cell at (row, column).
  /// </summary>
  /// <remarks>
  /// This implementation does not verify that it has a tile that must be erased
  /// before taking any action.  It will provide the cell at the requested row
  /// and column; if the cell is empty (including zero-valued), no action will be
  /// taken.
  /// </remarks>
  /// <param name="row">The row from which to erase the cell.</param>
  /// <param name="column">The column from which to erase the cell.</param>
  public void EraseCell(int row, int column)
  {
    var cell = GetCell(row, column);
    if (!cell.Empty)
    {
      // Despawned before Reset, because Reset nulls the reference needed to return the tile to the
      // pool.
      if (cell.VisualTile != null)
      {
        PuzzleTile.Despawn(cell.VisualTile);
        cell.VisualTile = null;
      }

      cell.Reset();
    }
  }
  //-------------------------------------------------------------------------------
  #endregion
} // public class Puzzle : MonoBehaviour
