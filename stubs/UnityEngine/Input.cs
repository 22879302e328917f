// Stand-in for the Unity engine's input, time, screen and GUI events, not Unity itself: only the members that
// the game's scripts, its start and its tests call. The start hands each frame its input through the
// members marked as the stand-in's own, as a keyboard, a touch screen and a mouse would.
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>
  /// The keys the game reads.
  /// </summary>
  public enum KeyCode
  {
    UpArrow,
    RightArrow,
    DownArrow,
    LeftArrow,
    W,
    A,
    S,
    D
  } // public enum KeyCode

  //-------------------------------------------------------------------------------
  public enum TouchPhase
  {
    Began,
    Moved,
    Ended,
    Canceled
  } // public enum TouchPhase

  //-------------------------------------------------------------------------------
  /// <summary>
  /// One finger on the screen; its position has its origin at the bottom-left, y up.
  /// </summary>
  public struct Touch
  {
    //-------------------------------------------------------------------------------
    public int fingerId { get; set; }

    public Vector2 position { get; set; }

    public TouchPhase phase { get; set; }
  } // public struct Touch

  //-------------------------------------------------------------------------------
  /// <summary>
  /// What the player does in the current frame.
  /// </summary>
  public static class Input
  {
    //-------------------------------------------------------------------------------
    private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
    private static readonly List<Touch> _touches = new List<Touch>();
    internal static readonly List<Event> GuiEvents = new List<Event>();

    //-------------------------------------------------------------------------------
    public static bool GetKeyDown(KeyCode key)
    {
      return _keysDown.Contains(key);
    }

    //-------------------------------------------------------------------------------
    public static int touchCount
    {
      get
      {
        return _touches.Count;
      }
    }

    //-------------------------------------------------------------------------------
    public static Touch GetTouch(int index)
    {
      return _touches[index];
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The stand-in's own: the key goes down in the next frame.
    /// </summary>
    public static void PressKey(KeyCode key)
    {
      _keysDown.Add(key);
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The stand-in's own: the finger is on the screen in the next frame, at that position and phase.
    /// </summary>
    public static void AddTouch(int fingerId, Vector2 position, TouchPhase phase)
    {
      var touch = new Touch();
      touch.fingerId = fingerId;
      touch.position = position;
      touch.phase = phase;
      _touches.Add(touch);
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The stand-in's own: the mouse button goes down in the next frame at guiPosition, whose origin is
    /// at the top-left of the screen, y down.
    /// </summary>
    public static void PressMouseButton(int button, Vector2 guiPosition)
    {
      var mouseDown = new Event();
      mouseDown.type = EventType.MouseDown;
      mouseDown.button = button;
      mouseDown.mousePosition = guiPosition;
      GuiEvents.Add(mouseDown);
    }

    //-------------------------------------------------------------------------------
    internal static void EndFrame()
    {
      _keysDown.Clear();
      _touches.Clear();
      GuiEvents.Clear();
    }
  } // public static class Input

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The clock of the frames.
  /// </summary>
  public static class Time
  {
    //-------------------------------------------------------------------------------
    /// <summary>
    /// Seconds since the start of the run.
    /// </summary>
    public static float time { get; internal set; }

    /// <summary>
    /// The length of the last frame, in seconds.
    /// </summary>
    public static float deltaTime { get; internal set; }
  } // public static class Time

  //-------------------------------------------------------------------------------
  public static class Screen
  {
    //-------------------------------------------------------------------------------
    public static int width { get; private set; }

    public static int height { get; private set; }

    //-------------------------------------------------------------------------------
    public static void SetResolution(int width, int height, bool fullscreen)
    {
      Screen.width = width;
      Screen.height = height;
    }
  } // public static class Screen

  //-------------------------------------------------------------------------------
  public enum EventType
  {
    MouseDown,
    Used
  } // public enum EventType

  //-------------------------------------------------------------------------------
  public enum FocusType
  {
    Passive
  } // public enum FocusType

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A GUI event, handed to OnGUI; its mouse position has its origin at the top-left, y down.
  /// </summary>
  public sealed class Event
  {
    //-------------------------------------------------------------------------------
    public static Event current { get; internal set; }

    //-------------------------------------------------------------------------------
    public EventType type;
    public int button;
    public Vector2 mousePosition;

    //-------------------------------------------------------------------------------
    public EventType GetTypeForControl(int controlId)
    {
      return this.type;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Marks the event as used, so that later handlers see it as such.
    /// </summary>
    public void Use()
    {
      this.type = EventType.Used;
    }
  } // public sealed class Event

  //-------------------------------------------------------------------------------
  public static class GUIUtility
  {
    //-------------------------------------------------------------------------------
    private static int _lastControlId;

    //-------------------------------------------------------------------------------
    public static int GetControlID(FocusType focus)
    {
      return ++_lastControlId;
    }
  } // public static class GUIUtility
} // namespace UnityEngine
