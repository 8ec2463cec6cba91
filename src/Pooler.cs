/*
 * Spawns objects from its linked SubPool at this transform's position and wakes them before
 * returning them.
 */
using UnityEngine;

public class Pooler : MonoBehaviour 
{
  public int minimumObjects = 1;
  public Transform poolPrefab;
  public SubPool pool;

  public virtual Poolable SpawnFromPool()
  {
    Poolable returner = pool.PullObject();
    returner.transform.position = transform.position;
    returner.WakeUp();
    return returner;
  }
}
