using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provides a lookup service for associating numbers with sprites.
/// </summary>
/// <remarks>Sprite names must follow the pattern: "Number_{number}".</remarks>
public sealed class PuzzleSpriteMap : MonoBehaviour
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// The singleton instance of this class.
  /// </summary>
  public static PuzzleSpriteMap Instance { get; private set; }

  //-------------------------------------------------------------------------------
  [SerializeField]
  private Sprite[] _sprites;

  //-------------------------------------------------------------------------------
  private Dictionary<int, Sprite> _map;

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Initializes the number to sprite map.
  /// </summary>
  private void InitMap()
  {
    _map = new Dictionary<int, Sprite>();

    foreach (var sprite in _sprites)
    {
      // The second underscore-separated part must parse as an int, so "Number_16" maps 16. A name
      // without it throws here, and with duplicate numbers the last sprite wins.
      var split = sprite.name.Split(new char[] { '_' });
      int num = int.Parse(split[1]);
      _map[num] = sprite;
    }
  }

  //--------------------------------------------------------------------------------
  /// <summary>
  /// Given a number, returns the associated sprite from the internal map.
  /// </summary>
  public Sprite Lookup(int number)
  {
    // Throws KeyNotFoundException for a number that has no sprite.
    return _map[number];
  }

  //--------------------------------------------------------------------------------
  void Awake()
  {
    // The last instance to wake wins. InitMap must have run before any tile calls SetFromNumber.
    Instance = this;
    InitMap();
  }
} // public sealed class PuzzleSpriteMap : MonoBehaviour
