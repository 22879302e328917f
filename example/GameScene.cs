using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Plays the part of Unity and the game's scene: builds the scene, starts a new game as the scene's
/// PlayMaker FSM would, and turns typed lines into the keys, touches and clicks the scripts read.
/// </summary>
public static class GameScene
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// The length of one frame, in seconds.
  /// </summary>
  public const float FrameTime = 1.0f / 60.0f;

  /// <summary>
  /// The frames run after each line, enough for a slide and the tiles' clips to end.
  /// </summary>
  public const int SettleFrames = 30;

  public const string Help =
    "Type w, a, s, d (or up, left, down, right) to move; swipe X0 Y0 X1 Y1 to slide a finger (pixels from " +
    "the bottom-left of the 400 x 400 screen); click X Y or rclick X Y to press the left or right mouse " +
    "button (pixels from the top-left: cell (row, column) is at 100 * column + 50, 100 * row + 50); new for " +
    "a new game; quit to save and leave.";

  private static readonly Dictionary<string, KeyCode> _keys = new Dictionary<string, KeyCode>
  {
    { "w", KeyCode.W }, { "a", KeyCode.A }, { "s", KeyCode.S }, { "d", KeyCode.D },
    { "up", KeyCode.UpArrow }, { "left", KeyCode.LeftArrow },
    { "down", KeyCode.DownArrow }, { "right", KeyCode.RightArrow }
  };

  //-------------------------------------------------------------------------------
  public static UILabel ScoreLabel { get; private set; }
  public static UILabel HighScoreLabel { get; private set; }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Starts a run of the game: loads the scene, runs its first frame and starts a new game.
  /// </summary>
  public static void Load()
  {
    Host.Run(Build);
    Host.RunFrame(FrameTime);
    NewGame();
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Builds the scene, setting serialized fields as the scene file would.
  /// </summary>
  private static void Build()
  {
    Screen.SetResolution(400, 400, false);

    var puzzle = new GameObject("Puzzle");
    puzzle.AddComponent<Puzzle>();
    var mode = puzzle.AddComponent<StandardPuzzleMode>();
    puzzle.AddComponent<PuzzleEventToPlayMaker>();
    puzzle.AddComponent<PlayMakerFSM>();
    puzzle.AddComponent<DesktopInputController>();
    puzzle.AddComponent<TouchInputController>();
    puzzle.AddComponent<PuzzleEditor>();
    ScoreLabel = new GameObject("Score").AddComponent<UILabel>();
    ScoreLabel.text = "0";
    HighScoreLabel = new GameObject("High score").AddComponent<UILabel>();
    HighScoreLabel.text = "0";
    SetField(mode, "_scoreLabel", ScoreLabel);
    SetField(mode, "_highscoreLabel", HighScoreLabel);

    var sprites = new List<Sprite>();
    for (int number = 2; number <= 2048; number *= 2)
    {
      sprites.Add(new Sprite { name = "Number_" + number });
    }

    SetField(new GameObject("Sprites").AddComponent<PuzzleSpriteMap>(), "_sprites", sprites.ToArray());

    var tile = new GameObject("PuzzleTile");
    tile.SetActive(false);
    var animator = tile.AddComponent<Animator>();
    animator.clipLength = 0.2f;
    animator.clipEndEvents["Appear"] = "OnAppeared";
    animator.clipEndEvents["Vanish"] = "OnVanished";
    tile.AddComponent<SpriteRenderer>();
    tile.AddComponent<PuzzleTile>();

    var pool = new GameObject("PoolManager").AddComponent<SpawnPool>();
    pool.poolName = "PuzzleTile";
    pool.prefabs.Add(tile.transform);

    var camera = new GameObject("Main Camera").AddComponent<Camera>();
    camera.orthographicSize = 2.0f;
    camera.transform.position = new Vector3(2.0f, -2.0f, -10.0f);
  }

  //-------------------------------------------------------------------------------
  private static void SetField(object target, string name, object value)
  {
    target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Starts a new game as the scene's FSM would, and lets the new tiles appear.
  /// </summary>
  public static void NewGame()
  {
    StandardPuzzleMode.Current.ResetGame();
    StandardPuzzleMode.CurrentPuzzle.FillRandomCell_2or4();
    StandardPuzzleMode.CurrentPuzzle.FillRandomCell_2or4();
    RunFrames(SettleFrames);
  }

  //-------------------------------------------------------------------------------
  public static void RunFrames(int count)
  {
    for (int i = 0; i < count; ++i)
    {
      Host.RunFrame(FrameTime);
    }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Hands a typed line to the game as one frame of input (three for a swipe: the finger goes down, moves
  /// and lifts), then runs frames until the tiles have settled. Returns false for a line it does not know.
  /// </summary>
  public static bool Play(string line)
  {
    string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var numbers = new float[words.Length > 0 ? words.Length - 1 : 0];
    for (int i = 0; i < numbers.Length; ++i)
    {
      if (!float.TryParse(words[i + 1], out numbers[i]))
      {
        return false;
      }
    }

    KeyCode key;
    if (words.Length == 1 && _keys.TryGetValue(words[0], out key))
    {
      Input.PressKey(key);
    }
    else if (words.Length == 1 && words[0] == "new")
    {
      NewGame();
      return true;
    }
    else if (words.Length == 5 && words[0] == "swipe")
    {
      Input.AddTouch(0, new Vector2(numbers[0], numbers[1]), TouchPhase.Began);
      Host.RunFrame(FrameTime);
      Input.AddTouch(0, new Vector2(numbers[2], numbers[3]), TouchPhase.Moved);
      Host.RunFrame(FrameTime);
      Input.AddTouch(0, new Vector2(numbers[2], numbers[3]), TouchPhase.Ended);
    }
    else if (words.Length == 3 && (words[0] == "click" || words[0] == "rclick"))
    {
      Input.PressMouseButton(words[0] == "click" ? 0 : 1, new Vector2(numbers[0], numbers[1]));
    }
    else
    {
      return false;
    }

    RunFrames(SettleFrames);
    return true;
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// The board as drawn: for each active tile, the number of its sprite at the cell its position falls
  /// in ('.' for none), then the score and high-score labels.
  /// </summary>
  public static string Draw()
  {
    var puzzle = StandardPuzzleMode.CurrentPuzzle;
    var cells = new string[puzzle.Rows, puzzle.Columns];
    foreach (var tile in UnityEngine.Object.FindObjectsOfType<PuzzleTile>())
    {
      Vector3 position = tile.transform.position;
      int row = (int)Math.Floor(-position.y / puzzle.TileSpan);
      int column = (int)Math.Floor(position.x / puzzle.TileSpan);
      if (puzzle.IsInBounds(row, column))
      {
        cells[row, column] = tile.GetComponent<SpriteRenderer>().sprite.name.Substring("Number_".Length);
      }
    }

    var board = new StringBuilder();
    for (int row = 0; row < puzzle.Rows; ++row)
    {
      for (int column = 0; column < puzzle.Columns; ++column)
      {
        board.Append((cells[row, column] ?? ".").PadLeft(6));
      }

      board.AppendLine();
    }

    board.Append("Score: " + ScoreLabel.text + "   High score: " + HighScoreLabel.text);
    return board.ToString();
  }
} // public static class GameScene
