using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the standard game: it takes queued movements, slides and merges tiles through direction
/// lookups, and animates slides with PuzzleTile.SlidingMovementLerpTime. It also spawns a tile
/// after each move and ends the game when no move remains.
/// </summary>
public class StandardPuzzleMode : MonoBehaviour
{
  //-------------------------------------------------------------------------------
  private IPuzzleCellLookup _upwardCellLookup;
  private IPuzzleCellLookup _rightwardCellLookup;
  private IPuzzleCellLookup _downwardCellLookup;
  private IPuzzleCellLookup _leftwardCellLookup;

  //-------------------------------------------------------------------------------
  [SerializeField]
  private UILabel _scoreLabel;

  [SerializeField]
  private UILabel _highscoreLabel;

  /// <summary>
  /// The last values written to the labels, so text is only rebuilt when a value changes.
  /// </summary>
  private int _scoreLabelValue;
  private int _highscoreLabelValue;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The score of the invoking player.  Can be set any number of times without
  /// adverse side-effects.
  /// </summary>
  private int _score;

  private PuzzleMovement _nextMovement;
  private bool _hasQueuedMovement;

  private float _lastMovementFinishTime;

  //-------------------------------------------------------------------------------
  [SerializeField]
  [PotProperty]
  private int _maximumTileValue = 2048;

  [SerializeField]
  private float _regularMovementSpeed = 10.0f;

  [SerializeField]
  private float _rapidMovementSpeed = 30.0f;

  [SerializeField]
  private float _rapidMovementTimeThreshold = 0.1f;

  /// <summary>
  /// Holds the empty cells of the current lane in scan order, and is reused across movements.
  /// </summary>
  private Queue<Target> _candidateTargets = new Queue<Target>();

  //-------------------------------------------------------------------------------
  public static StandardPuzzleMode Current { get; private set; }
  /// <summary>
  /// Set in Awake; the input controllers and the editor read Current from Update or OnGUI.
  /// </summary>
  public static Puzzle CurrentPuzzle { get; private set; }

  //-------------------------------------------------------------------------------
  #region Properties
  //-------------------------------------------------------------------------------
  public int Score
  {
    get
    {
      return _score;
    }
    set
    {
      _score = value;

      // The high score is stored in PlayerPrefs on every increase; PlayerPrefs.Save is called in
      // DoGameOver.
      if (value > HighScore)
      {
        HighScore = value;
      }
    }
  }
  //-------------------------------------------------------------------------------
  public int HighScore
  {
    get
    {
      // PlayerPrefs.GetInt returns 0 when the key has not been stored yet.
      return PlayerPrefs.GetInt("HighScore");
    }
    set
    {
      PlayerPrefs.SetInt("HighScore", value);
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The maximum value tile on this puzzle, represented as an integer.
  /// Tiles of this value are not merged any further.
  /// This value can be set at any time.
  /// </summary>
  public int MaximumTileValue
  {
    get
    {
      return _maximumTileValue;
    }
    set
    {
      // Rounds up to a power of two: 1000 becomes 1024, and 2048 stays 2048.
      _maximumTileValue = Mathf.NextPowerOfTwo(value);
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Call this method to request the next movement.
  /// </summary>
  public void QueueMovement(PuzzleMovement movement)
  {
    // Only the latest request is kept, so requests made during a slide replace each other until
    // the slide ends.
    _nextMovement = movement;
    _hasQueuedMovement = true;
  }

  //------------------------------------------------------------------------------
  public float RegularMovementSpeed
  {
    get
    {
      return _regularMovementSpeed;
    }
  }

  //-------------------------------------------------------------------------------
  public float RapidMovementSpeed
  {
    get
    {
      return _rapidMovementSpeed;
    }
  }

  //------------------------------------------------------------------------------
  public float RapidMovementTimeThreshold
  {
    get
    {
      return _rapidMovementTimeThreshold;
    }
  }

  //------------------------------------------------------------------------------
  public float CurrentMovementSpeed
  {
    get
    {
      // A move started within RapidMovementTimeThreshold seconds of the last slide ending uses the
      // rapid speed. Example: speed 10 finishes a slide in 0.1 s, and speed 30 in about 0.033 s.
      float passedTime = Time.time - _lastMovementFinishTime;
      if (passedTime < RapidMovementTimeThreshold)
      {
        return RapidMovementSpeed;
      }

      return RegularMovementSpeed;
    }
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
    Current = this;

    // The Puzzle must sit on the same GameObject.
    CurrentPuzzle = this.GetComponent<Puzzle>();

    this.transform = this.gameObject.transform;

    _upwardCellLookup = new UpwardCellLookup(CurrentPuzzle);
    _rightwardCellLookup = new RightwardCellLookup(CurrentPuzzle);
    _downwardCellLookup = new DownwardCellLookup(CurrentPuzzle);
    // The puzzle's own coordinates already scan toward the left edge.
    _leftwardCellLookup = CurrentPuzzle;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  void Update()
  {
    if (_scoreLabelValue != Score)
    {
      _scoreLabelValue = Score;
      _scoreLabel.text = Score.ToString();
    }

    if (_highscoreLabelValue != HighScore)
    {
      _highscoreLabelValue = HighScore;
      _highscoreLabel.text = HighScore.ToString();
    }

    // A lerp time of exactly 1 means idle. A new move is only processed then, so a running slide
    // is never interrupted.
    if (PuzzleTile.SlidingMovementLerpTime == 1.0f)
    {
      if (!_hasQueuedMovement)
      {
        return;
      }
      else if (!ProcessMovement(_nextMovement))
      {
          // Nothing moved, so no tile is spawned and no slide is animated.
          return;
      }

      // Starting from 0, the first step is taken below in this same frame.
      PuzzleTile.SlidingMovementLerpTime = 0.0f;
    }

    PuzzleTile.SlidingMovementLerpTime = Mathf.Min(1.0f, PuzzleTile.SlidingMovementLerpTime + CurrentMovementSpeed * Time.deltaTime);
    // Snaps to exactly 1 because the idle and slide-end checks here and in PuzzleTile compare with
    // ==.
    if (Mathf.Approximately(PuzzleTile.SlidingMovementLerpTime, 1.0f))
    {
      PuzzleTile.SlidingMovementLerpTime = 1.0f;
    }

    // Reached only on the frame a slide ends; afterwards Update returns early above until another
    // move changes something.
    if (PuzzleTile.SlidingMovementLerpTime == 1.0f)
    {
      // Update any tiles that were merged on this pass.
      var cells = CurrentPuzzle.Cells;
      int count = cells.Count;
      for (int i = 0; i < count; ++i)
      {
        var cell = cells[i];
        if (cell.Count > 1)
        {
          cell.Count = 1;
          // Merged cells double only now, after the slide: 4 becomes NextPowerOfTwo(5) = 8, and
          // the sprite changes with it.
          cell.Number = Mathf.NextPowerOfTwo(cell.Number + 1);
        }
      }

      // The new tile is placed after promotion so the game-over check sees the final board.
      CurrentPuzzle.FillRandomCell();

      if (!CanPlayerMakeMove())
      {
        DoGameOver();
      }

      // Starts the window for the rapid speed in CurrentMovementSpeed.
      _lastMovementFinishTime = Time.time;
    }
  }
  //-------------------------------------------------------------------------------
  #endregion
  //-------------------------------------------------------------------------------
  #region Game Logic
  //-------------------------------------------------------------------------------
  /// <summary>
  /// Resets the appropriate fields to reset the game state.
  /// </summary>
  public void ResetGame()
  {
    CurrentPuzzle.Reset();

    // Forces the label to refresh even when the new score 0 equals the cached value.
    _scoreLabelValue = -1;
    Score = 0;

    _hasQueuedMovement = false; // Avoid movements occurring at start
    PuzzleTile.SlidingMovementLerpTime = 1.0f; // Avoid animations 'in progress' at start
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Gets a row and column increment value pair used to control the direction
  /// of another puzzle cell lookup operation.
  /// </summary>
  /// <param name="movement">The direction of movement requested by the player.</param>
  /// <param name="rowIncrement">The row increment used after each cell traversal.</param>
  /// <param name="columnIncrement">The column increment used after each cell traversal.</param>
  void CalculateMovementIncrements(PuzzleMovement movement, out int rowIncrement, out int columnIncrement)
  {
    switch (movement)
    {
      case PuzzleMovement.Up:
      default:
        // Move upward.
        rowIncrement = -1;
        columnIncrement = 1;
        break;
      case PuzzleMovement.Right:
        // Move rightward.
        rowIncrement = 0;
        columnIncrement = -1;
        break;
      case PuzzleMovement.Down:
        // Move downward.
        rowIncrement = 1;
        columnIncrement = 0;
        break;
      case PuzzleMovement.Left:
        // Move leftward.
        rowIncrement = 0;
        columnIncrement = 0;
        break;
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Search the cached puzzle for a cell lookup instance corresponding to the
  /// given movement.
  /// </summary>
  /// <param name="movement">The direction of movement requested by a player.</param>
  IPuzzleCellLookup GetLookupForMovement(PuzzleMovement movement)
  {
    switch (movement)
    {
      case PuzzleMovement.Left:
      default:
        return _leftwardCellLookup;
      case PuzzleMovement.Right:
        return _rightwardCellLookup;
      case PuzzleMovement.Up:
        return _upwardCellLookup;
      case PuzzleMovement.Down:
        return _downwardCellLookup;
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Moves all tiles that are affected by gravity in this puzzle.
  /// </summary>
  private bool ProcessMovement(PuzzleMovement movement)
  {
    // Cleared first so a move that changes nothing is dropped rather than retried every frame.
    _hasQueuedMovement = false;

    int rowIncrement, columnIncrement;
    CalculateMovementIncrements(movement, out rowIncrement, out columnIncrement);

    bool atLeastOnceMoved = false;

    _candidateTargets.Clear();

    IPuzzleCellLookup lookup = GetLookupForMovement(movement);

    // For Up and Down the lookups swap rows and columns, so these are the lane count and lane
    // length.
    int rows = lookup.Rows;
    int columns = lookup.Columns;
    // Example for a lane 2, 2, 2, empty: the first two merge in cell 0 (Count 2), and current
    // advances to the freed cell 1. The third 2 then slides into cell 1, giving 4, 2, empty, empty
    // after promotion.
    Target current, next;

    // Each lookup presents the puzzle as a set of lanes that start at the edge
    // the tiles move toward, so the same horizontal scan handles every movement
    // direction.  Each lane is scanned from its front to its back, moving each
    // tile toward the front.
    for (int row = 0; row < rows; ++row)
    {
      // current is the frontmost cell a following tile can still reach; its real row and column
      // are kept for positioning tiles.
      current.cell = lookup.GetCell(row, 0);
      lookup.GetRealCellIndex(row, 0, out current.row, out current.column);

      for (int column = 1; column < columns; ++column)
      {
        next.cell = lookup.GetCell(row, column);
        lookup.GetRealCellIndex(row, column, out next.row, out next.column);

        // Empty cells are remembered as candidate targets, in scan order, so
        // that later tiles in the lane can be moved into them.

        if (next.cell.Empty == true)
        {
          _candidateTargets.Enqueue(next);
          continue;
        }

        if (current.cell.Empty == true)
        {
          // In this case, the target is a ghost tile whose number will be free to
          // match.
          // The view for this cell is transferred to the target.

          current.cell.Number = next.cell.Number;
          // current keeps pointing at this cell, so a later equal tile can still merge with the
          // moved one.
          current.cell.Count = 1;
          next.cell.VisualTile.ResetPing();
          next.cell.VisualTile.SlideTo(CurrentPuzzle.CalculateTilePosition(current.row, current.column));

          // The cell the tile moved into now owns the tile object, and Reset clears next's
          // reference.
          current.cell.VisualTile = next.cell.VisualTile;
          next.cell.Reset();

          // The cell the tile left becomes a candidate target.
          _candidateTargets.Enqueue(next);

          atLeastOnceMoved = true;

          continue;
        }

        // Tiles already at MaximumTileValue never merge.
        if (next.cell.Number == current.cell.Number && next.cell.Number < MaximumTileValue)
        {
          // Score gains the merged value, so two 8s add 16. Number stays 8 until promotion.
          Score += current.cell.Number * 2;

          // This tile (source) consumes this cell (target), so they merge.
          current.cell.Count = 2;

          current.cell.VisualTile.Ping();
          next.cell.VisualTile.SlideTo(CurrentPuzzle.CalculateTilePosition(current.row, current.column));
          // The vanishing tile still slides onto the target, and next.cell no longer references it
          // after Reset.
          next.cell.VisualTile.Vanish();

          // The source cell is cleared; its tile despawns once it has vanished.
          next.cell.Reset();

          _candidateTargets.Enqueue(next);

          // Advance the target to the first free cell, so that the merged tile
          // cannot merge again during this movement.
          current = _candidateTargets.Dequeue();

          atLeastOnceMoved = true;

          continue;
        }

        // No merge, so the tile moves to the nearest empty cell behind current, which becomes the
        // new current.
        if (_candidateTargets.Count > 0)
        {
          // Promote the cell, clear the next cell.
          current = _candidateTargets.Dequeue();

          next.cell.VisualTile.ResetPing();
          next.cell.VisualTile.SlideTo(CurrentPuzzle.CalculateTilePosition(current.row, current.column));

          current.cell.VisualTile = next.cell.VisualTile;
          current.cell.Number = next.cell.Number;
          current.cell.Count = 1;

          next.cell.Reset();

          _candidateTargets.Enqueue(next);

          atLeastOnceMoved = true;

          continue;
        }

        // Make the target the new source operand.
        current = next;
      }

      // Clear the candidates of this lane before scanning the next one.
      _candidateTargets.Clear();
    }

    // True when any tile slid or merged.
    return atLeastOnceMoved;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Determines if a player can make any more moves on the puzzle.
  /// </summary>
  /// <returns>
  /// True if any more moves can be made on the puzzle: this means that there are
  /// free cells available, or there are sequential cells that can be merged.
  /// 
  /// False if neither of the above scenarios apply.
  /// </returns>
  public bool CanPlayerMakeMove()
  {
    int rows = CurrentPuzzle.Rows;
    int columns = CurrentPuzzle.Columns;

    for (int row = 0; row < rows; ++row)
    {
      // This pass checks every cell for emptiness, so the column pass below only looks for equal
      // vertical neighbours.
      PuzzleCell current = CurrentPuzzle.GetCell(row, 0);
      if (current.Empty)
        return true;

      for (int column = 1; column < columns; ++column)
      {
        PuzzleCell next = CurrentPuzzle.GetCell(row, column);
        if (next.Empty)
        {
          return true;
        }

        // Equal neighbours at MaximumTileValue cannot merge, so they do not count as a move.
        if (current.Number == next.Number && next.Number < MaximumTileValue)
        {
          return true;
        }

        current = next;
      }
    }

    for (int column = 0; column < columns; ++column)
    {
      PuzzleCell current = CurrentPuzzle.GetCell(0, column);

      for (int row = 1; row < rows; ++row)
      {
        PuzzleCell next = CurrentPuzzle.GetCell(row, column);

        if (current.Number == next.Number && next.Number < MaximumTileValue)
        {
          return true;
        }

        current = next;
      }
    }

    return false;
  }

  //-------------------------------------------------------------------------------
  private void DoGameOver()
  {
    // Writes the high score to disk before the game-over handlers run.
    PlayerPrefs.Save();

    // Calls OnGameOver on every component of this GameObject. With Unity's default options, an
    // error is logged when none defines it.
    SendMessage("OnGameOver");
  }

  //-------------------------------------------------------------------------------
  #endregion
  //-------------------------------------------------------------------------------
  #region Nested Types
  //-------------------------------------------------------------------------------
  private struct Target
  {
    /// <summary>
    /// A value type: assigning or enqueuing a Target copies the cell reference and its real
    /// coordinates.
    /// </summary>
    public PuzzleCell cell;
    public int row;
    public int column;
  }
  //-------------------------------------------------------------------------------
  #endregion
}
