// Stand-in for NGUI's UILabel, not NGUI itself: a label that holds the text it shows.
using UnityEngine;

/// <summary>
/// Shows a line of text.
/// </summary>
public class UILabel : MonoBehaviour
{
  public string text;
} // public class UILabel : MonoBehaviour
