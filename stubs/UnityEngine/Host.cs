// Stand-in for the Unity player's own loop, which Unity does not expose: a start or a test loads a scene
// and runs frames through it, as shared/HOST.md says. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  /// <summary>
  /// Loads a scene and runs its frames as the Unity player would.
  /// </summary>
  public static class Host
  {
    //-------------------------------------------------------------------------------
    internal static bool Loading;

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Starts a new run of the player: forgets the last run's objects, time, input and unsaved PlayerPrefs,
    /// reads the saved PlayerPrefs, lets buildScene make the scene and set its fields as a scene file would,
    /// then gives every behaviour of an active game object Awake and OnEnable.
    /// </summary>
    public static void Run(Action buildScene)
    {
      GameObject.All.Clear();
      Time.time = 0.0f;
      Time.deltaTime = 0.0f;
      Input.EndFrame();
      PlayerPrefs.Load();

      Loading = true;
      try
      {
        buildScene();
      }
      finally
      {
        Loading = false;
      }

      foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
      {
        if (behaviour.gameObject.activeSelf)
        {
          Enable(behaviour);
        }
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Runs one frame: time advances, the behaviours not yet started get Start, every active behaviour
    /// gets Update, then OnGUI for each mouse press of the frame, then the animators' events.
    /// The input handed to this frame is forgotten after it.
    /// </summary>
    public static void RunFrame(float deltaTime)
    {
      Time.time += deltaTime;
      Time.deltaTime = deltaTime;

      var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
      foreach (var behaviour in behaviours)
      {
        if (!behaviour.Started && behaviour.gameObject.activeSelf)
        {
          behaviour.Started = true;
          Call(behaviour, "Start");
        }
      }

      Broadcast(behaviours, "Update");

      foreach (var guiEvent in Input.GuiEvents.ToArray())
      {
        Event.current = guiEvent;
        Broadcast(behaviours, "OnGUI");
      }

      foreach (var animator in Object.FindObjectsOfType<Animator>())
      {
        animator.Advance(deltaTime);
      }

      Input.EndFrame();
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Draws the scene view as the editor does: forgets the lines drawn before, then calls OnDrawGizmos.
    /// </summary>
    public static void DrawGizmos()
    {
      Gizmos.Lines.Clear();
      Broadcast(Object.FindObjectsOfType<MonoBehaviour>(), "OnDrawGizmos");
    }

    //-------------------------------------------------------------------------------
    private static void Broadcast(MonoBehaviour[] behaviours, string methodName)
    {
      foreach (var behaviour in behaviours)
      {
        if (behaviour.gameObject.activeSelf)
        {
          Call(behaviour, methodName);
        }
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Gives a behaviour Awake the first time, then OnEnable.
    /// </summary>
    internal static void Enable(Component component)
    {
      var behaviour = component as MonoBehaviour;
      if (behaviour == null)
      {
        return;
      }

      if (!behaviour.Awoken)
      {
        behaviour.Awoken = true;
        Call(behaviour, "Awake");
      }

      Call(behaviour, "OnEnable");
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Calls the method of that name and no parameters, of any access level, if the behaviour has one.
    /// </summary>
    internal static bool Call(MonoBehaviour behaviour, string methodName)
    {
      const BindingFlags flags =
        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
      {
        var method = type.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
        if (method != null)
        {
          method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
          return true;
        }
      }

      return false;
    }
  } // public static class Host
} // namespace UnityEngine
