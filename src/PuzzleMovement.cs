/// <summary>
/// The directions in which a player can move the tiles of a puzzle.
/// </summary>
public enum PuzzleMovement
{
  Up,
  Right,
  Down,
  Left
} // public enum PuzzleMovement
