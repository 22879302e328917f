// Small working replacement for PathologicalGames' PoolManager, not the product itself: only the members that
// the game's scripts, its start and its tests call. A SpawnPool of the scene registers itself by its name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
  /// <summary>
  /// The spawn pools of the scene, by name.
  /// </summary>
  public static class PoolManager
  {
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
  } // public static class PoolManager

  //-------------------------------------------------------------------------------
  /// <summary>
  /// Spawns copies of its prefabs and keeps the despawned ones for reuse.
  /// </summary>
  public sealed class SpawnPool : MonoBehaviour
  {
    //-------------------------------------------------------------------------------
    /// <summary>
    /// The name this pool is found by in PoolManager.Pools.
    /// </summary>
    public string poolName;

    /// <summary>
    /// The prefabs this pool spawns, each by its name.
    /// </summary>
    public List<Transform> prefabs = new List<Transform>();

    private readonly List<Transform> _spawned = new List<Transform>();
    private readonly List<Transform> _despawned = new List<Transform>();

    //-------------------------------------------------------------------------------
    void Awake()
    {
      PoolManager.Pools[this.poolName] = this;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Reuses a despawned instance of the named prefab, or instantiates a new one; parents and activates it,
    /// then sends it OnSpawned.
    /// </summary>
    public Transform Spawn(string prefabName, Transform parent)
    {
      var instance = this._despawned.Find(candidate => candidate.name == prefabName);
      if (instance != null)
      {
        this._despawned.Remove(instance);
      }
      else
      {
        instance = Instantiate(this.prefabs.Find(prefab => prefab.name == prefabName));
      }

      instance.parent = parent;
      this._spawned.Add(instance);
      instance.gameObject.SetActive(true);
      instance.gameObject.SendMessageUnrequired("OnSpawned");
      return instance;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Deactivates a spawned instance, keeps it for reuse and sends it OnDespawned.
    /// </summary>
    public void Despawn(Transform instance)
    {
      if (!this._spawned.Remove(instance))
      {
        return;
      }

      this._despawned.Add(instance);
      instance.gameObject.SetActive(false);
      instance.gameObject.SendMessageUnrequired("OnDespawned");
    }

    //-------------------------------------------------------------------------------
    public void DespawnAll()
    {
      foreach (var instance in this._spawned.ToArray())
      {
        this.Despawn(instance);
      }
    }
  } // public sealed class SpawnPool : MonoBehaviour
} // namespace PathologicalGames
