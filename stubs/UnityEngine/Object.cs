// Stand-in for the Unity engine, not Unity itself: its objects, game objects and components, with only the
// members that the game's scripts, its start and its tests call, behaving as shared/HOST.md says.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  /// <summary>
  /// Base class of everything the engine keeps.
  /// </summary>
  public class Object
  {
    //-------------------------------------------------------------------------------
    public virtual string name { get; set; }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Copies the game object of the original with all its components, and returns the copy's component
    /// that stands where the original did.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Component
    {
      var source = original.gameObject;
      var copy = source.Clone();
      return (T)copy.Components[source.Components.IndexOf(original)];
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Returns the components of type T on every active game object.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object
    {
      var found = new List<T>();
      foreach (var gameObject in GameObject.All)
      {
        if (gameObject.activeSelf)
        {
          foreach (var component in gameObject.Components)
          {
            if (component is T match)
            {
              found.Add(match);
            }
          }
        }
      }

      return found.ToArray();
    }
  } // public class Object

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A thing of the scene: a transform and the components added to it.
  /// </summary>
  public sealed class GameObject : Object
  {
    //-------------------------------------------------------------------------------
    internal static readonly List<GameObject> All = new List<GameObject>();

    internal readonly List<Component> Components = new List<Component>();

    //-------------------------------------------------------------------------------
    public GameObject(string name)
    {
      this.name = name;
      this.activeSelf = true;
      this.transform = this.AddComponent<Transform>();
      All.Add(this);
    }

    //-------------------------------------------------------------------------------
    public Transform transform { get; private set; }

    //-------------------------------------------------------------------------------
    public bool activeSelf { get; private set; }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Adds a component; on an active game object out of a scene load, a behaviour gets Awake and OnEnable at once.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
      var component = new T();
      this.Attach(component);
      return component;
    }

    //-------------------------------------------------------------------------------
    public T GetComponent<T>()
    {
      foreach (var component in this.Components)
      {
        if (component is T match)
        {
          return match;
        }
      }

      return default(T);
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Activates or deactivates this game object; a deactivated one gets no Update.
    /// </summary>
    public void SetActive(bool value)
    {
      if (this.activeSelf == value)
      {
        return;
      }

      this.activeSelf = value;
      if (value && !Host.Loading)
      {
        foreach (var component in this.Components.ToArray())
        {
          Host.Enable(component);
        }
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Calls the named method on every behaviour of this game object; logs an error when none has it.
    /// </summary>
    public void SendMessage(string methodName)
    {
      if (!this.SendMessageUnrequired(methodName))
      {
        Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
      }
    }

    //-------------------------------------------------------------------------------
    internal bool SendMessageUnrequired(string methodName)
    {
      bool received = false;
      foreach (var component in this.Components.ToArray())
      {
        if (component is MonoBehaviour behaviour)
        {
          received |= Host.Call(behaviour, methodName);
        }
      }

      return received;
    }

    //-------------------------------------------------------------------------------
    private void Attach(Component component)
    {
      component.gameObject = this;
      this.Components.Add(component);
      if (this.activeSelf && !Host.Loading)
      {
        Host.Enable(component);
      }
    }

    //-------------------------------------------------------------------------------
    internal GameObject Clone()
    {
      var copy = new GameObject(this.name);
      copy.activeSelf = this.activeSelf;
      copy.transform.position = this.transform.position;
      for (int i = 1; i < this.Components.Count; ++i)
      {
        var component = this.Components[i].Copy();
        if (component is MonoBehaviour behaviour)
        {
          behaviour.Awoken = false;
          behaviour.Started = false;
        }

        copy.Attach(component);
      }

      return copy;
    }
  } // public sealed class GameObject : Object

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A part of a game object.
  /// </summary>
  public class Component : Object
  {
    //-------------------------------------------------------------------------------
    public GameObject gameObject { get; internal set; }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The name of the game object.
    /// </summary>
    public override string name
    {
      get
      {
        return this.gameObject.name;
      }
      set
      {
        this.gameObject.name = value;
      }
    }

    //-------------------------------------------------------------------------------
    public Transform transform
    {
      get
      {
        return this.gameObject.transform;
      }
    }

    //-------------------------------------------------------------------------------
    public T GetComponent<T>()
    {
      return this.gameObject.GetComponent<T>();
    }

    //-------------------------------------------------------------------------------
    public void SendMessage(string methodName)
    {
      this.gameObject.SendMessage(methodName);
    }

    //-------------------------------------------------------------------------------
    internal Component Copy()
    {
      return (Component)this.MemberwiseClone();
    }
  } // public class Component : Object

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The place of a game object; here with no rotation or scale.
  /// </summary>
  public sealed class Transform : Component
  {
    //-------------------------------------------------------------------------------
    public Vector3 position;

    public Transform parent;

    //-------------------------------------------------------------------------------
    public Vector3 forward
    {
      get
      {
        return Vector3.forward;
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The matrix from world space into this transform's space: it takes away the position.
    /// </summary>
    public Matrix4x4 worldToLocalMatrix
    {
      get
      {
        var matrix = new Matrix4x4();
        matrix.m00 = matrix.m11 = matrix.m22 = 1.0f;
        matrix.m03 = -this.position.x;
        matrix.m13 = -this.position.y;
        matrix.m23 = -this.position.z;
        return matrix;
      }
    }
  } // public sealed class Transform : Component

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A script component: the host calls its messages (Awake, OnEnable, Start, Update, OnGUI, ...) by name.
  /// </summary>
  public class MonoBehaviour : Component
  {
    //-------------------------------------------------------------------------------
    internal bool Awoken;
    internal bool Started;
  } // public class MonoBehaviour : Component
} // namespace UnityEngine
