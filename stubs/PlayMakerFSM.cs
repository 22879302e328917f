// Stand-in for PlayMaker's PlayMakerFSM, not PlayMaker itself: the scene's state machine is not rebuilt; the
// stand-in reports each event it receives, so that a player of the start sees it.
using System;
using UnityEngine;

/// <summary>
/// A PlayMaker finite state machine on a game object.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
  //-------------------------------------------------------------------------------
  public void SendEvent(string eventName)
  {
    // Only prints the event; PlayMaker would deliver it to the state machine.
    Console.WriteLine("PlayMakerFSM received the event \"" + eventName + "\"");
  }
} // public class PlayMakerFSM : MonoBehaviour
