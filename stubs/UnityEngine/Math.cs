// Stand-in for the Unity engine's numbers and geometry, not Unity itself: only the members that the game's
// scripts, its start and its tests call, defined as shared/HOST.md says.
using System;

namespace UnityEngine
{
  /// <summary>
  /// A point or direction in the plane.
  /// </summary>
  public struct Vector2
  {
    //-------------------------------------------------------------------------------
    public float x;
    public float y;

    //-------------------------------------------------------------------------------
    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    //-------------------------------------------------------------------------------
    public static Vector2 operator -(Vector2 a, Vector2 b)
    {
      return new Vector2(a.x - b.x, a.y - b.y);
    }

    //-------------------------------------------------------------------------------
    public static implicit operator Vector3(Vector2 v)
    {
      return new Vector3(v.x, v.y, 0.0f);
    }

    //-------------------------------------------------------------------------------
    public static implicit operator Vector2(Vector3 v)
    {
      return new Vector2(v.x, v.y);
    }
  } // public struct Vector2

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A point or direction in space.
  /// </summary>
  public struct Vector3
  {
    //-------------------------------------------------------------------------------
    public float x;
    public float y;
    public float z;

    //-------------------------------------------------------------------------------
    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    //-------------------------------------------------------------------------------
    public static Vector3 forward
    {
      get
      {
        return new Vector3(0.0f, 0.0f, 1.0f);
      }
    }

    //-------------------------------------------------------------------------------
    public static float Dot(Vector3 a, Vector3 b)
    {
      return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The point at t of the way from a to b, t clamped to [0, 1].
    /// </summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
      t = Math.Clamp(t, 0.0f, 1.0f);
      return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }
  } // public struct Vector3

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Unity's float helpers.
  /// </summary>
  public static class Mathf
  {
    //-------------------------------------------------------------------------------
    /// <summary>
    /// The smallest power of two not below value; 0 stays 0.
    /// </summary>
    public static int NextPowerOfTwo(int value)
    {
      value -= 1;
      value |= value >> 1;
      value |= value >> 2;
      value |= value >> 4;
      value |= value >> 8;
      value |= value >> 16;
      return value + 1;
    }

    //-------------------------------------------------------------------------------
    public static float Min(float a, float b)
    {
      return a < b ? a : b;
    }

    //-------------------------------------------------------------------------------
    public static int Min(int a, int b)
    {
      return a < b ? a : b;
    }

    //-------------------------------------------------------------------------------
    public static float Abs(float f)
    {
      return Math.Abs(f);
    }

    //-------------------------------------------------------------------------------
    public static float Pow(float f, float p)
    {
      return (float)Math.Pow(f, p);
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// The logarithm of f in base p.
    /// </summary>
    public static float Log(float f, float p)
    {
      return (float)Math.Log(f, p);
    }

    //-------------------------------------------------------------------------------
    public static bool Approximately(float a, float b)
    {
      return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8.0f);
    }
  } // public static class Mathf

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Unity's random numbers.
  /// </summary>
  public static class Random
  {
    //-------------------------------------------------------------------------------
    private static System.Random _random = new System.Random();

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Starts the sequence again from the given seed.
    /// </summary>
    public static void InitState(int seed)
    {
      // A seed gives System.Random's sequence, which differs from Unity's for the same seed, so
      // seeded results here don't match the engine.
      _random = new System.Random(seed);
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// A whole number from min up to, but never, max.
    /// </summary>
    public static int Range(int min, int max)
    {
      return _random.Next(min, max);
    }
  } // public static class Random

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A matrix of which only the rows that act on points are kept.
  /// </summary>
  public struct Matrix4x4
  {
    //-------------------------------------------------------------------------------
    public float m00, m01, m02, m03;
    public float m10, m11, m12, m13;
    public float m20, m21, m22, m23;

    //-------------------------------------------------------------------------------
    public Vector3 MultiplyPoint3x4(Vector3 p)
    {
      return new Vector3(
        this.m00 * p.x + this.m01 * p.y + this.m02 * p.z + this.m03,
        this.m10 * p.x + this.m11 * p.y + this.m12 * p.z + this.m13,
        this.m20 * p.x + this.m21 * p.y + this.m22 * p.z + this.m23);
    }
  } // public struct Matrix4x4

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A half-line from an origin along a direction.
  /// </summary>
  public struct Ray
  {
    //-------------------------------------------------------------------------------
    public Vector3 origin;
    public Vector3 direction;

    //-------------------------------------------------------------------------------
    public Ray(Vector3 origin, Vector3 direction)
    {
      this.origin = origin;
      // The direction is kept as given; Unity normalizes it, so GetPoint here moves by distance
      // times its length.
      this.direction = direction;
    }

    //-------------------------------------------------------------------------------
    public Vector3 GetPoint(float distance)
    {
      return new Vector3(
        this.origin.x + this.direction.x * distance,
        this.origin.y + this.direction.y * distance,
        this.origin.z + this.direction.z * distance);
    }
  } // public struct Ray

  //-------------------------------------------------------------------------------
  /// <summary>
  /// A plane: the points p with dot(normal, p) + distance = 0.
  /// </summary>
  public struct Plane
  {
    //-------------------------------------------------------------------------------
    public Vector3 normal;
    public float distance;

    //-------------------------------------------------------------------------------
    public Plane(Vector3 inNormal, Vector3 inPoint)
    {
      // The normal is kept as given; Unity normalizes it, so here distance and Raycast's enter
      // scale with its length.
      this.normal = inNormal;
      this.distance = -Vector3.Dot(inNormal, inPoint);
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Where the ray meets the plane; false when it runs parallel to the plane or away from it.
    /// </summary>
    public bool Raycast(Ray ray, out float enter)
    {
      float along = Vector3.Dot(ray.direction, this.normal);
      if (Mathf.Approximately(along, 0.0f))
      {
        enter = 0.0f;
        return false;
      }

      enter = (-Vector3.Dot(ray.origin, this.normal) - this.distance) / along;
      return enter > 0.0f;
    }
  } // public struct Plane
} // namespace UnityEngine
