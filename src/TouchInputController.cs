/*
 * Turns a single-finger swipe into one queued puzzle movement. Update follows one finger by its
 * id, starting when a touch begins while nothing is tracked. Once the finger moves past the slide
 * threshold on either axis, the larger axis picks the direction and tracking stops. Ending,
 * cancelling, or the tracked finger vanishing from the frame's touches also stops tracking.
 */
using UnityEngine;

public sealed class TouchInputController : MonoBehaviour
{
  //-------------------------------------------------------------------------------
  private bool _touchTracking;
  private int _touchDownFingerId;
  private Vector2 _touchDownPosition;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The minimum distance a finger must move away from its starting position
  /// to trigger a sliding gesture.
  /// </summary>
  [SerializeField]
  private float _slideThreshold = 10.0f;

  //-------------------------------------------------------------------------------
  void OnEnable()
  {
    // Clears tracking so a finger id left over from before the component was disabled is not
    // resumed.
    StopTrackingSlidingGesture();
  }

  //-------------------------------------------------------------------------------
  void Update()
  {
    if (Input.touchCount == 0)
    {
      return;
    }

    bool touchHandled = false;
    int touchCount = Input.touchCount;
    for (int i = 0; i < touchCount; ++i)
    {
      var touch = Input.GetTouch(i);
      // While a finger is tracked, other fingers are ignored, including ones that just began.
      if (_touchTracking == true)
      {
        if (touch.fingerId == _touchDownFingerId)
        {
          TrackSlidingGesture(touch);
          touchHandled = true;
          break;
        }
      }
      else if (touch.phase == TouchPhase.Began)
      {
        BeginTrackingSlidingGesture(touch);
        touchHandled = true;
        break;
      }
    }

    // Runs when the tracked finger is not among this frame's touches.
    if (_touchTracking == true &&
        touchHandled == false)
    {
      // Just to cover the event of a stray finger making contact with
      // the touch screen.
      StopTrackingSlidingGesture();
    }
  }

  //-------------------------------------------------------------------------------
  private void BeginTrackingSlidingGesture(Touch touch)
  {
    _touchDownFingerId = touch.fingerId;
    _touchDownPosition = touch.position;
    _touchTracking = true;
  }

  //-------------------------------------------------------------------------------
  private void StopTrackingSlidingGesture()
  {
    _touchTracking = false;
  }

  //-------------------------------------------------------------------------------
  private void TrackSlidingGesture(Touch touch)
  {
    switch (touch.phase)
    {
      case TouchPhase.Moved:
      {
        Vector2 delta = touch.position - _touchDownPosition;
        Vector2 absDelta = new Vector2(Mathf.Abs(delta.x), Mathf.Abs(delta.y));
        // For example, a delta of (15, -4) with threshold 10 passes on x; x outweighs y and is
        // positive, so Right is queued.
        if (absDelta.x > _slideThreshold || absDelta.y > _slideThreshold)
        {
          if (absDelta.x > absDelta.y)
          {
            if (delta.x > 0)
            {
              // Move right.
              StandardPuzzleMode.Current.QueueMovement(PuzzleMovement.Right);
            }
            else
            {
              // Move left.
              StandardPuzzleMode.Current.QueueMovement(PuzzleMovement.Left);
            }
          }
          else
          {
            // Touch positions count y upward from the bottom of the screen, so a positive delta is
            // a swipe up.
            if (delta.y > 0)
            {
              // Move up.
              StandardPuzzleMode.Current.QueueMovement(PuzzleMovement.Up);
            }
            else
            {
              // Move down.
              StandardPuzzleMode.Current.QueueMovement(PuzzleMovement.Down);
            }
          }

          // Stops tracking so one swipe queues only one movement; another swipe needs a new touch.
          StopTrackingSlidingGesture();
        }
        break;
      }

      // A touch that ends before crossing the threshold, such as a tap, queues nothing.
      case TouchPhase.Ended:
      case TouchPhase.Canceled:
      {
        StopTrackingSlidingGesture();
        break;
      }
    }
  }
} // public sealed class TouchInputController : MonoBehaviour
