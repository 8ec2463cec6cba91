/*
 * Tracks whether an object sits in its SubPool. WakeUp takes it out and activates it; ResetForPool
 * marks it free, deactivates it and hands it back.
 */
using UnityEngine;

public class Poolable : MonoBehaviour 
{
  protected bool inPool = true;  
  public bool ReadyForPull {get{return inPool;}}

  public SubPool pool;
  public bool hasChildPoolers;
  public bool resetForCheckPoint = true;

  public virtual void WakeUp()
  {
    inPool = false;
    gameObject.SetActive(true);
  }

  public virtual void ResetForPool()
  {
    inPool = true;
    gameObject.SetActive(false);
    // Requires pool to be set, which SubPool.EnterObject does.
    pool.ReturnToPool(this);
  }
}
