// Stand-in for the Unity engine's built-in components, assets, gizmos, PlayerPrefs and script attributes, not
// Unity itself: only the members that the game's scripts, its start and its tests call, as shared/HOST.md says.
// Nothing is drawn: a sprite is a name, and gizmo lines are kept as the editor's scene view would show them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
  /// <summary>
  /// Plays the clip that a trigger starts; a clip's end may fire an animation event, which calls that
  /// method on the behaviours of the animator's game object.
  /// </summary>
  public sealed class Animator : Component
  {
    //-------------------------------------------------------------------------------
    /// <summary>
    /// The stand-in's own, set by the scene as the animator controller would: how long each clip plays.
    /// </summary>
    public float clipLength;

    /// <summary>
    /// The stand-in's own, set by the scene as the animator controller would: by trigger, the animation
    /// event at the end of the clip that the trigger starts.
    /// </summary>
    public Dictionary<string, string> clipEndEvents = new Dictionary<string, string>();

    private string _clip;
    private float _clipTime;

    //-------------------------------------------------------------------------------
    public void SetTrigger(string name)
    {
      this._clip = name;
      this._clipTime = 0.0f;
    }

    //-------------------------------------------------------------------------------
    internal void Advance(float deltaTime)
    {
      if (this._clip == null)
      {
        return;
      }

      this._clipTime += deltaTime;
      if (this._clipTime < this.clipLength)
      {
        return;
      }

      string endEvent;
      bool hasEvent = this.clipEndEvents.TryGetValue(this._clip, out endEvent);
      this._clip = null;
      if (hasEvent)
      {
        this.gameObject.SendMessage(endEvent);
      }
    }
  } // public sealed class Animator : Component

  //-------------------------------------------------------------------------------
  public sealed class SpriteRenderer : Component
  {
    public Sprite sprite;
  } // public sealed class SpriteRenderer : Component

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A sprite asset; here a blank placeholder known by its name.
  /// </summary>
  public sealed class Sprite : Object
  {
  } // public sealed class Sprite : Object

  //-------------------------------------------------------------------------------
  /// <summary>
  /// An orthographic camera looking along its forward, (0, 0, 1).
  /// </summary>
  public sealed class Camera : Component
  {
    //-------------------------------------------------------------------------------
    /// <summary>
    /// Half the height of the view, in world units.
    /// </summary>
    public float orthographicSize = 5.0f;

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The first camera of an active game object.
    /// </summary>
    public static Camera main
    {
      get
      {
        var cameras = FindObjectsOfType<Camera>();
        return cameras.Length > 0 ? cameras[0] : null;
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The ray through a screen position, whose origin is at the bottom-left of the screen, y up.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 position)
    {
      float halfHeight = this.orthographicSize;
      float halfWidth = halfHeight * Screen.width / Screen.height;
      Vector3 origin = this.transform.position;
      origin.x += (position.x / Screen.width * 2.0f - 1.0f) * halfWidth;
      origin.y += (position.y / Screen.height * 2.0f - 1.0f) * halfHeight;
      return new Ray(origin, this.transform.forward);
    }
  } // public sealed class Camera : Component

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Draws in the editor's scene view; here the lines drawn are kept.
  /// </summary>
  public static class Gizmos
  {
    //-------------------------------------------------------------------------------
    /// <summary>
    /// The stand-in's own: the lines drawn since Host.DrawGizmos began.
    /// </summary>
    public static readonly List<(Vector3 from, Vector3 to)> Lines = new List<(Vector3 from, Vector3 to)>();

    //-------------------------------------------------------------------------------
    public static void DrawLine(Vector3 from, Vector3 to)
    {
      Lines.Add((from, to));
    }
  } // public static class Gizmos

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Whole numbers kept by key in memory; Save() writes them to a file beside the program, and the next
  /// run reads them back.
  /// </summary>
  public static class PlayerPrefs
  {
    //-------------------------------------------------------------------------------
    private static readonly Dictionary<string, int> _values = new Dictionary<string, int>();

    private static readonly string _path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The value of the key; 0 for a missing one.
    /// </summary>
    public static int GetInt(string key)
    {
      int value;
      return _values.TryGetValue(key, out value) ? value : 0;
    }

    //-------------------------------------------------------------------------------
    public static void SetInt(string key, int value)
    {
      _values[key] = value;
    }

    //-------------------------------------------------------------------------------
    public static void DeleteAll()
    {
      _values.Clear();
    }

    //-------------------------------------------------------------------------------
    public static void Save()
    {
      var lines = new List<string>();
      foreach (var pair in _values)
      {
        lines.Add(pair.Key + "=" + pair.Value);
      }

      File.WriteAllLines(_path, lines);
    }

    //-------------------------------------------------------------------------------
    internal static void Load()
    {
      _values.Clear();
      if (!File.Exists(_path))
      {
        return;
      }

      foreach (var line in File.ReadAllLines(_path))
      {
        int split = line.LastIndexOf('=');
        _values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
      }
    }
  } // public static class PlayerPrefs

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Marks a private field that the scene sets.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute
  {
  } // public sealed class SerializeField : Attribute

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Base of the attributes that change how the editor shows a field.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public abstract class PropertyAttribute : Attribute
  {
  } // public abstract class PropertyAttribute : Attribute
} // namespace UnityEngine
