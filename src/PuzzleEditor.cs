/*
 * Lets a developer edit the puzzle during play by clicking on cells. OnGUI reacts only to
 * mouse-down events and asks CellIndexFromCursor which cell is under the cursor. An empty cell is
 * filled with a new tile, a left click doubles a tile's number, and any other button halves it. A
 * tile halved below 2 is erased. Start must run first, since both methods use the Puzzle component
 * it caches.
 */
using UnityEngine;

public sealed class PuzzleEditor : MonoBehaviour
{
  //-------------------------------------------------------------------------------
  private Puzzle _puzzle;

  //-------------------------------------------------------------------------------
  void Start()
  {
    _puzzle = this.GetComponent<Puzzle>();
  }

  //-------------------------------------------------------------------------------
  void Update()
  {
  }

  //-------------------------------------------------------------------------------
  private bool CellIndexFromCursor(out int row, out int column)
  {
    Vector2 cursorPosition = Event.current.mousePosition;
    // Event.current.mousePosition counts y from the top of the screen, while ScreenPointToRay
    // counts from the bottom, so y is flipped.
    cursorPosition.y = Screen.height - cursorPosition.y;

    Ray ray = Camera.main.ScreenPointToRay(cursorPosition);

    var plane = new Plane(_puzzle.transform.forward, _puzzle.transform.position);

    row = -1;
    column = -1;

    float intersection = 0.0f;

    if (!plane.Raycast(ray, out intersection))
    {
      return false;
    }

    Vector3 hit = ray.GetPoint(intersection);
    Vector3 local = _puzzle.transform.worldToLocalMatrix.MultiplyPoint3x4(hit);

    // Tiles are laid out toward +x and -y from the puzzle origin, so a hit left of or above the
    // origin cannot be a cell.
    if (local.x < 0.0f || local.y > 0.0f)
    {
      return false;
    }

    // With TileSpan 1.2, a local y of -2.5 gives row 2; the spacing gap after a tile maps to that
    // same tile.
    row = (int)(-local.y / _puzzle.TileSpan);
    column = (int)(local.x / _puzzle.TileSpan);

    return row >= 0 && column >= 0 && row < _puzzle.Rows && column < _puzzle.Columns;
  }

  //-------------------------------------------------------------------------------
  void OnGUI()
  {
    int controlId = GUIUtility.GetControlID(FocusType.Passive);

    EventType eventType = Event.current.GetTypeForControl(controlId);
    if (eventType != EventType.MouseDown)
    {
      return;
    }

    int row, column;
    if (CellIndexFromCursor(out row, out column))
    {
      var cell = _puzzle.GetCell(row, column);
      if (cell.Empty)
      {
        _puzzle.FillCell(row, column);
      }
      else
      {
        int number;

        if (Event.current.button == 0)
        {
          // Doubles via the next power of two above the number, for example 8 gives
          // NextPowerOfTwo(9) = 16.
          number = Mathf.NextPowerOfTwo(cell.Number + 1);
        }
        else
        {
          // Halves through log2, for example 8 gives 2^(3-1) = 4, and 2 gives 2^0 = 1, which is
          // then erased.
          number = (int)Mathf.Pow(2.0f, (int)Mathf.Log(cell.Number, 2.0f) - 1);
        }

        if (number < 2)
        {
          _puzzle.EraseCell(row, column);
        } else
        {
          cell.Number = Mathf.Min(StandardPuzzleMode.Current.MaximumTileValue, number);
        }
      }

      Event.current.Use();
    }
  }
} // public sealed class PuzzleEditor : MonoBehaviour
