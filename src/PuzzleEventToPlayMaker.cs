using UnityEngine;

/// <summary>
/// Responsible for sending events to a PlayMaker finite state machine based
/// on actions that occur in a Puzzle.
/// </summary>
public class PuzzleEventToPlayMaker : MonoBehaviour
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// The PlayMaker FSM that receives the puzzle events.
  /// </summary>
  [SerializeField]
  private PlayMakerFSM _fsm;

  //-------------------------------------------------------------------------------
  void Awake()
  {
    if (_fsm == null)
    {
      // Falls back to an FSM on the same GameObject when none is assigned.
      _fsm = this.GetComponent<PlayMakerFSM>();
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Called when a player finishes a game, which happens when they can no
  /// longer make a move.
  /// </summary>
  private void OnGameOver()
  {
    // Invoked by name through the SendMessage in StandardPuzzleMode.DoGameOver. The event name
    // must match the FSM's event exactly.
    _fsm.SendEvent("Puzzle / OnGameOver");
  }
} // public class PuzzleEventToPlayMaker : MonoBehaviour
