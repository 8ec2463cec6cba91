/*
 * Holds pooled instances of one prefab. PullObject returns the first entry that is ready for pull.
 * When none is free, it instantiates the prefab, links the new object's poolers to sibling
 * SubPools through the parent Pool, and registers it. EnterObject parents and deactivates objects,
 * so pulled objects stay inactive until Poolable.WakeUp.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubPool : MonoBehaviour
{
  public List<Poolable> poolables;
  public Transform prefab;

  public Poolable PullObject()
  {
    Poolable returner = null;

    for(int i = 0; i < poolables.Count; i++)
    {
      Poolable child = poolables[i];

      // Objects currently in use report ReadyForPull false and are skipped.
      if(!child.ReadyForPull)
        continue;

      returner = child;
      break;
    }
    

    if(!returner)
    {
      print("New " + prefab.name + " created for pool.");
      returner = Instantiate(prefab).GetComponent<Poolable>();

      Pooler pooler = returner.GetComponent<Pooler>();
      if(pooler)
      {
        // Looks up the subpool by prefab name under the parent Pool, so this object must be a
        // child of a Pool.
        SubPool linkedPool = transform.parent.GetComponent<Pool>().FindSubPool(pooler.poolPrefab);
        pooler.pool = linkedPool;
      }

      if(returner.hasChildPoolers)
      {
        Pooler[] childPoolers = returner.GetComponentsInChildren<Pooler>();
        foreach (Pooler childPooler in childPoolers)
        {
          childPooler.pool = transform.parent.GetComponent<Pool>().FindSubPool(childPooler.poolPrefab);
        }
      }

      // Registers the new object and deactivates it; the caller's WakeUp activates it.
      EnterObject(returner);
    }

    return returner;
  }

  public void EnterObject(Poolable poolObject)
  {
    // Created lazily because objects may arrive before any list exists.
    if(poolables == null)
      poolables = new List<Poolable>();

    poolables.Add(poolObject);
    poolObject.pool = this;

    poolObject.transform.parent = transform;
    poolObject.gameObject.SetActive(false);
  }

  public void ReturnToPool(Poolable poolable)
  {
    poolable.gameObject.SetActive(false);
  }

  public void AddObject(Pool.PoolObjectCreator poolObjectCreator)
  {
    // The creator may already register the object, as Pool.CreateNewPoolObject does through
    // EnterObject.
    Poolable spawnable = poolObjectCreator.Invoke(prefab, this);
    spawnable.transform.parent = transform;
    poolables.Add(spawnable);
  }
}
