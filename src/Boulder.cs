/*
 * A poolable object with no behaviour beyond what Poolable gives.
 */
using UnityEngine;

public class Boulder : Poolable
{

}
