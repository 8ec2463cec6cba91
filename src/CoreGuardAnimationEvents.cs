/*
 * Only holds a CoreGuard reference set in the inspector, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections;

public class CoreGuardAnimationEvents : MonoBehaviour{
	public CoreGuard coreGuard;
}
