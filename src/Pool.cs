using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pre-creates pooled objects for every Pooler in the scene, with one SubPool child per prefab
/// name, so that spawning reuses objects instead of instantiating them.
/// </summary>
public class Pool : MonoBehaviour
{
  public int spiritCount = 10;
  public int objectBuffer = 1;
  public float distanceForConflict = 30F;

  private Dictionary<SubPool, List <Pooler>> subPools;
  private Dictionary<Transform, List<Pooler>> recursivelyCreatedPrefabs;

  private static Pool pool;

  private PoolObjectCreator objectCreator;
  public delegate Poolable PoolObjectCreator(Transform prefab, SubPool subpool);

  public static Pool GetPool()
  {
    return pool;
  }

  private void Awake()
  {
    // A pool that already has SubPool children at Awake is left as it is and is not rebuilt.
    if(transform.childCount < 1)
      SetUpPools(new PoolObjectCreator(CreateNewPoolObject));

    // Only the last Pool to wake is reachable through GetPool.
    pool = this;
  }

  public void SetUpPools(PoolObjectCreator poolObjectCreator)
  {
    objectCreator = poolObjectCreator;

    // delete each child SubPool
    ClearChildren();

    // keep track of which prefabs have SubPools
    subPools = new Dictionary<SubPool, List<Pooler>>();
    
    // put all poolers in scene into a list
    List<Pooler> poolers = new List<Pooler>(FindObjectsOfType<Pooler>());

    // The keys are prefabs spawned by objects that are themselves pooled, and the values are the
    // poolers that create them, so their counts can be sized after the first pass.
    recursivelyCreatedPrefabs = new Dictionary<Transform, List<Pooler>>();

    // for each pooler in the scene
    foreach (Pooler pooler in poolers)
    {
      // check it against previous poolers
      CheckPooler(pooler);            
    }

    // for each pooler in the scene
    foreach (Pooler pooler in poolers)
    {
      // add it to the entry of recursively created prefabs it spawns
      foreach (KeyValuePair<Transform, List<Pooler>> pair in recursivelyCreatedPrefabs)
      {
        // Scene poolers that spawn a recursively created prefab join its entry, so conflicts among
        // them add objects.
        if(pooler.poolPrefab == pair.Key)
          recursivelyCreatedPrefabs[pair.Key].Add(pooler);
      }
    }

    // for each child subpool
    foreach (KeyValuePair<Transform, List<Pooler>> pair in recursivelyCreatedPrefabs)
    {

      // actually create the objects for it
      CreateObjectsForPrefab(pair.Key, pair.Value);
    }
    

    // for each object in each subpool
    foreach (Transform subPool in transform)
    {
      // Poolers nested inside pooled objects cannot see the SubPools until those SubPools exist,
      // so they are linked only after all of them have been created.
      foreach (Transform poolable in subPool)
      {
        // save a list of its child poolers
        List<Pooler> pools = new List<Pooler>();
        AddChildPoolersToList(poolable, pools);
      
        // link child poolers to their correct subPool
        foreach (Pooler pooler in pools)
        {
          pooler.pool = FindSubPool(pooler.poolPrefab);
        }
      }
    }
    
    // check for spirits subpool
    SubPool spirit = null;
    foreach (Transform subPool in transform)
    {
      // The SubPool is matched by name, so the spirit prefab must be named exactly "Spirit".
      if(subPool.name == "Spirit")
        spirit = subPool.GetComponent<SubPool>();
    }
    
    if(!spirit)
      return;
    
    // spawn spirits
    int difference = spiritCount - spirit.transform.childCount;
    for (int i = 0; i < difference; i++)
    {
      spirit.AddObject(objectCreator);
    }
    
    // if there's too many spirits already, delete existing spirits
    if(difference >= 0)
      return;
    
    int count = 0;
    int max = Mathf.Abs(difference);
    // Children are gathered first and destroyed afterwards, because destroying while iterating the
    // transform would skip children.
    List<Transform> spiritsToBeDestroyed = new List<Transform>();
    
    foreach (Transform child in spirit.transform)
    {
      spiritsToBeDestroyed.Add(child);
      count++;
      if(count >= max)
        break;
    }
    
    foreach (Transform child in spiritsToBeDestroyed)
    {
      DestroyImmediate(child.gameObject);
    }
    
    // The list is rebuilt from the children that remain, so it never keeps destroyed spirits.
    spirit.poolables.Clear();
    foreach (Transform child in spirit.transform)
    {
      spirit.poolables.Add(child.GetComponent<Poolable>());
    }
  }
  
  /// <summary>
  /// A new SubPool gets objectBuffer objects. An existing one gets one more object for every pooler
  /// that lies within conflict distance of another pooler in the list.
  /// </summary>
  private void CreateObjectsForPrefab(Transform prefab, List<Pooler> poolers)
  {
    // check for existing subpool
    SubPool subPool = FindSubPool(prefab);
    
    // if no subpool exists
    if(!subPool)
    {
      // create new subpool
      subPool = CreateNewSubPool(prefab);
      
      // create minimum objects
      for (int i = 0; i < objectBuffer; i++)
      {
        objectCreator(prefab, subPool);
      }
      
      return;
    }
    
    
    foreach (Pooler comparisonPooler in poolers)
    {
      if(ConflictWithPoolers(comparisonPooler, poolers))
      objectCreator(prefab, subPool);
    }
}

  // find subpool for given prefab, if it exists
  public SubPool FindSubPool(Transform prefab)
  {
    // The lookup is by child name, so two prefabs that share a name would share one SubPool.
    Transform container = transform.Find(prefab.name);
    if(container)
      return container.GetComponent<SubPool>();
    return null;
  }
  
  // Adds a pooler to a poollist or adds that poollist to the master list
  // Each item in the master list is a set of poolers of something
  // The key portion is the first pooler's prefab
  // The value is a list of poolers of that type
  private void CheckPooler(Pooler pooler)
  {
    bool addedToList = false;
    
    // Use key/value pair to check prefabs of existing lists of poolers
    foreach (KeyValuePair<SubPool, List<Pooler>> entry in subPools)
    {
      // Poolers are grouped by prefab name, not by prefab reference.
      if(entry.Key.name == pooler.poolPrefab.name)
      {
        AddPoolObject(pooler, entry.Value, entry.Key);
        addedToList = true;
        break;
      }
    }
    
    // If the master list doesn't have a match, add a new list with the pooler
    if(!addedToList)
      CreatePoolerEntry(pooler, subPools);
  }
  
  // Delete subpools
  public void ClearChildren()
  {
    List<GameObject> childrenToDestroy = new List<GameObject>();
    // Children are collected before they are destroyed so that destroying does not disturb the
    // transform enumeration.
    foreach (Transform child in transform) 
    {
      childrenToDestroy.Add(child.gameObject);
    }

    foreach (GameObject child in childrenToDestroy) 
    {
      DestroyImmediate(child);
    }
  }
  
  /// <summary>
  /// Each new pooler that lies within distanceForConflict of an earlier pooler of the same prefab
  /// adds two objects, because both may need an instance at the same time.
  /// </summary>
  private void AddPoolObject(Pooler newPooler, List<Pooler> poolers, SubPool subPool)
  {
    // save the pooler's pool
    newPooler.pool = subPool;
    
    // if new pooler conflicts, double up
    if(ConflictWithPoolers(newPooler, poolers))
    {
      CreateNewPoolObjectForPooler(newPooler, subPool);
      CreateNewPoolObjectForPooler(newPooler, subPool);
    }
    
    // save pooler
    poolers.Add(newPooler);
  }
  
  // check any pooler against a list of poolers to see if they're too close
  private bool ConflictWithPoolers(Pooler comparisonPooler, List<Pooler> poolers)
  {
    foreach (Pooler pooler in poolers)
    {
      // skip this pooler if it's the comparison pooler
      if(pooler == comparisonPooler)
        continue;
      
      // check if too close
      float distance = Vector3.Distance(comparisonPooler.transform.position, pooler.transform.position);
      // The comparison is inclusive, so poolers exactly distanceForConflict apart count as
      // conflicting.
      if(distance <= distanceForConflict)
        return true;
    }
    
    return false;
  }
  
  // create object for target pooler in target container
  private void CreateNewPoolObjectForPooler(Pooler pooler, SubPool subPool)
  {
    // create a new poolable object
    Poolable poolable = objectCreator(pooler.poolPrefab, subPool);
    // recursively check this new poolable against every existing pooler
    CheckPoolableForPoolers(poolable, pooler);
  }
  
  /// <summary>
  /// Records, for every pooler nested in this object and in the prefabs those poolers spawn, that
  /// parentPooler indirectly spawns them. A prefab that spawns itself, directly or through a cycle,
  /// would make this recurse without end.
  /// </summary>
  private void CheckPoolableForPoolers(Poolable poolable, Pooler parentPooler)
  {
    // create a list from this one object
    List<Pooler> pools = new List<Pooler>();
    AddChildPoolersToList(poolable.transform, pools);
    
    // for each child pooler of this object
    foreach (Pooler pooler in pools)
    {
      // get the prefab from that pooler
      Transform prefab = pooler.poolPrefab;
      
      // if dictionary has a pooler of this kind
      if(recursivelyCreatedPrefabs.ContainsKey(prefab))
      {
        // make sure it has the parent
        if(!recursivelyCreatedPrefabs[prefab].Contains(parentPooler))
          recursivelyCreatedPrefabs[prefab].Add(parentPooler);
      }
      // else create a new entry
      else
      {
        List<Pooler> poolerList = new List<Pooler>();
        poolerList.Add(parentPooler);
        recursivelyCreatedPrefabs[prefab] = poolerList;
      }
      
      // check this object against the other list
      CheckPoolableForPoolers(pooler.poolPrefab.GetComponent<Poolable>(), parentPooler);
    }
  }

  /// <summary>
  /// Children are collected before the target itself, depth first.
  /// </summary>
  private void AddChildPoolersToList(Transform target, List<Pooler> poolers)
  {
    // recursively call function on each child of target
    foreach (Transform child in target)
    {
      AddChildPoolersToList(child, poolers);
    }
    
    // save pooler component if target has one
    Pooler targetPooler = target.GetComponent<Pooler>();
    if(targetPooler)
      poolers.Add(targetPooler);
  }
  
  private Poolable CreateNewPoolObject(Transform prefab, SubPool subPool)
  {
    // New instances are created at the Pool's own position and then parked inactive in the
    // SubPool.
    Transform newObject = Instantiate(prefab, transform.position, prefab.rotation) as Transform;
    Poolable poolable = newObject.GetComponent<Poolable>();
    subPool.EnterObject(poolable);
    return poolable;
  }
  
  private void CreatePoolerEntry(Pooler pooler, Dictionary<SubPool, List<Pooler>> subPools)
  {
    // create a pool
    SubPool subPool = CreateNewSubPool(pooler.poolPrefab);
    
    // link this pooler to that pool
    pooler.pool = subPool;

    // create BUFFER + minimum number of prefab instances
    for (int i = 0; i < pooler.minimumObjects + objectBuffer; i++)
    {
      CreateNewPoolObjectForPooler(pooler, subPool);
    }

    // create a new list with the first pooler
    List<Pooler> poolers = new List<Pooler>();
    poolers.Add(pooler);
    
    // save this pool with its prefab as an entry for future poolers
    subPools[subPool] = poolers;
  }
  
  // create subpool container
  private SubPool CreateNewSubPool(Transform prefab)
  {
    // The container is named after the prefab, which is what FindSubPool looks up.
    GameObject container = new GameObject();
    SubPool subPool = container.AddComponent<SubPool>();
    container.transform.position = transform.position;
    container.transform.parent = transform;
    container.name = prefab.name;
    subPool.prefab = prefab;
    return subPool;
  }
}
