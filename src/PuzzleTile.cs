using PathologicalGames;
using UnityEngine;

/// <summary>
/// Represents an individual tile in a puzzle.
/// </summary>
/// <remarks>
/// Puzzle tiles keep track of their anchor and target positions internally.
/// This aids in animating the tiles sliding from one place to another, and in
/// animating them when they are asked to vanish.
/// 
/// A tile may not exist in the Puzzle if the cell containing the tile's row and
/// column does not have a tile (that is, a number greater than 0).
/// </remarks>
public sealed class PuzzleTile : MonoBehaviour
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// A value between 0.0 and 1.0 that represents how far along a tile is along
  /// its interpolation to the target location.
  /// 
  /// A value of 0.0 means that the tile is at the location it started sliding
  /// from.
  /// A value of 1.0 means that the tile has reached the target location and
  /// stops moving.
  /// </summary>
  public static float SlidingMovementLerpTime;

  //-------------------------------------------------------------------------------
  private Vector2 _anchorPosition;
  private Vector2 _targetPosition;

  private bool _moving;
  private bool _despawn;

  private Animator _animator;
  private SpriteRenderer _renderer;

  //-------------------------------------------------------------------------------
  public static PuzzleTile Spawn(Transform parent, Vector3 position)
  {
    // The pool named "PuzzleTile" must hold a prefab named "PuzzleTile" that carries this
    // component.
    var spawned = PoolManager.Pools["PuzzleTile"].Spawn("PuzzleTile", parent);
    spawned.position = position;
    return spawned.GetComponent<PuzzleTile>();
  }

  //-------------------------------------------------------------------------------
  public static void Despawn(PuzzleTile tile)
  {
    PoolManager.Pools["PuzzleTile"].Despawn(tile.transform);
  }

  //-------------------------------------------------------------------------------
  public static void DespawnAll()
  {
    PoolManager.Pools["PuzzleTile"].DespawnAll();
  }

  //-------------------------------------------------------------------------------
  public Transform transform { get; private set; }

  //-------------------------------------------------------------------------------
  void Awake()
  {
    this.transform = this.gameObject.transform;
    _animator = this.GetComponent<Animator>();
    _renderer = this.GetComponent<SpriteRenderer>();
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  void Update()
  {
    // OnVanished only sets a flag, and the tile returns to the pool on the next Update.
    if (_despawn)
    {
      _despawn = false;
      Despawn(this);
      return;
    }

    // If the tile is being requested to move to a new row or column, move it 
    // towards that desired location using the movement progress driven by the current game mode.
    if (!_moving)
    {
      return;
    }

    // The shared lerp time reaching exactly 1 ends the slide. This frame still writes the final
    // position below, so the tile lands exactly on its target.
    if (SlidingMovementLerpTime == 1.0f)
    {
      _moving = false;
    }

    // All tiles read the same static progress, so every sliding tile starts and finishes together.
    // Lerping Vector2 values puts z at 0.
    this.transform.position = Vector3.Lerp(_anchorPosition, _targetPosition, SlidingMovementLerpTime);
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  /// <remarks>
  /// The number supplied to this tile by its owning puzzle is not assigned to
  /// this object when it is spawned.  Instead, a default value and appear
  /// animation is enforced.  This state does not persist beyond the next call to
  /// SetFromNumber.
  /// </remarks>
  void OnSpawned()
  {
    // Every spawned tile starts as a 2; FillCell or FillRandomCell_2or4 then set the real number
    // through PuzzleCell.Number.
    this.SetFromNumber(2);
    _animator.SetTrigger("Appear");
    // A reused pooled tile may have been mid-slide when despawned; clearing the flag keeps it from
    // sliding from its old anchor.
    _moving = false;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  void OnAppeared()
  {
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Event
  /// </summary>
  void OnVanished()
  {
    _despawn = true;
    // Stops sliding so the vanishing tile's position is not rewritten before it despawns.
    _moving = false;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Changes the tile's sprite to the sprite associated with the given number.
  /// </summary>
  public void SetFromNumber(int number)
  {
    // Throws when PuzzleSpriteMap has no sprite for the number.
    _renderer.sprite = PuzzleSpriteMap.Instance.Lookup(number);
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Queues a ping animation to play through the part of the animator's finite
  /// state machine used by this class.
  /// </summary>
  public void Ping()
  {
    _animator.SetTrigger("Ping");
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Queues and idle animation to play through the part of the animator's finite
  /// state machine used by this class.
  /// </summary>
  public void ResetPing()
  {
    _animator.SetTrigger("Idle");
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Queues a 'vanish' animation to play through the part of the animator's finite
  /// state machine used by this class.
  /// </summary>
  public void Vanish()
  {
    _animator.SetTrigger("Vanish");
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Requests the tile's position change to match the position of the row and
  /// column it is asked to slide to.
  /// </summary>
  /// <param name="position">The target position.</param>
  public void SlideTo(Vector2 position)
  {
    // Anchors at the current position, so a tile redirected mid-slide starts from where it is now.
    _anchorPosition = this.transform.position;
    _targetPosition = position;
    _moving = true;
  }
} // public sealed class PuzzleTile : MonoBehaviour
