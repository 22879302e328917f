using UnityEngine;

/// <summary>
/// Turns arrow and WASD key presses into puzzle movements. It passes at most one movement to
/// StandardPuzzleMode.Current per timeBetweenKeyInputs seconds.
/// </summary>
public sealed class DesktopInputController : MonoBehaviour
{
  //-------------------------------------------------------------------------------
  private float _timeOfLastInput;
  private PuzzleMovement _nextMovement;
  private bool _hasRequestedNextMovement;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Threshold at which a horizontal axis press is treated as a movement request.
  /// </summary>
  public float horizontalAxisThreshold = 0.2f;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Threshold at which a vertical axis press is treated as a movement request.
  /// </summary>
  public float verticalAxisThreshold = 0.2f;

  public float timeBetweenKeyInputs = 0.1f;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  void Update()
  {
    // Check if the player pressed an arrow key (or WASD).
    if (Input.GetKeyDown(KeyCode.UpArrow) ||
        Input.GetKeyDown(KeyCode.W))
    {
      // The else-if chain keeps one direction per frame, tested in the order Up, Right, Down,
      // Left.
      _nextMovement = PuzzleMovement.Up;
      _hasRequestedNextMovement = true;
    }
    else if (Input.GetKeyDown(KeyCode.RightArrow) ||
             Input.GetKeyDown(KeyCode.D))
    {
      _nextMovement = PuzzleMovement.Right;
      _hasRequestedNextMovement = true;
    }
    else if (Input.GetKeyDown(KeyCode.DownArrow) ||
             Input.GetKeyDown(KeyCode.S))
    {
      _nextMovement = PuzzleMovement.Down;
      _hasRequestedNextMovement = true;
    }
    else if (Input.GetKeyDown(KeyCode.LeftArrow) ||
             Input.GetKeyDown(KeyCode.A))
    {
      _nextMovement = PuzzleMovement.Left;
      _hasRequestedNextMovement = true;
    }

    // A request waits here until the cooldown has passed, so a press during the cooldown is
    // delayed rather than dropped, and a later press replaces it. Example: with 0.1 s, a press
    // 0.04 s after the last sent input goes out 0.06 s later.
    if (_hasRequestedNextMovement)
    {
      float currentTime = Time.time;
      if (currentTime - _timeOfLastInput >= timeBetweenKeyInputs)
      {
        _hasRequestedNextMovement = false;
        StandardPuzzleMode.Current.QueueMovement(_nextMovement);
        _timeOfLastInput = Time.time;
      }
    }
  }
} // public sealed class DesktopInputController : MonoBehaviour
