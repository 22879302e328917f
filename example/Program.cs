using System;
using UnityEngine;

/// <summary>
/// The start: runs the game in place of Unity, reading what to do from typed lines.
/// </summary>
public static class Program
{
  //-------------------------------------------------------------------------------
  public static void Main()
  {
    GameScene.Load();
    Console.WriteLine(GameScene.Help);
    Console.WriteLine(GameScene.Draw());

    string line;
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    {
      Console.WriteLine(GameScene.Play(line) ? GameScene.Draw() : GameScene.Help);
    }

    // Unity saves the PlayerPrefs when the player quits.
    PlayerPrefs.Save();
  }
} // public static class Program
