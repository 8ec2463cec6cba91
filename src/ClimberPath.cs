/*
 * Holds a path for climbers: the world positions of its point transforms, plus the time, easing
 * curve and path type that Climber.Embark passes to HOTween. In the editor it draws the path as
 * gizmos. Linear paths are drawn as straight segments. Curved paths are drawn as Catmull-Rom
 * segments through this transform and the points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class ClimberPath : MonoBehaviour{
	public float referenceSpeed;
	public float time;
	public AnimationCurve moveCurve;
	public List<Transform> pathObjects;
	public bool disableGizmos;
	private Vector3[] pathPoints;
	public PathType pathType = PathType.Curved;

	public Vector3[] PathPoints{
		get{return pathPoints;}
	}

	void Awake(){
		// Positions are captured once in Awake, so moving the point objects afterwards does not
		// change the path.
		pathPoints=new Vector3[pathObjects.Count];
		for (int i = 0; i < pathObjects.Count; i++) {
			pathPoints[i]=pathObjects[i].position;
		}
	}

	void OnDrawGizmos(){
		if (disableGizmos || pathObjects == null || pathObjects.Count < 1) { return; }
		if (pathType == PathType.Linear) {

			Gizmos.color = Color.yellow;
			Gizmos.DrawLine(transform.position,pathObjects[0].position);
			for (int i = 0; i < pathObjects.Count-1; i++) {
				Vector3 currentPosition=pathObjects[i].position;
				Vector3 nextPosition=pathObjects[i+1].position;
				Gizmos.DrawLine(currentPosition,nextPosition);
			}
		}
		else {
			Gizmos.color=Color.magenta;
			Gizmos.DrawLine(transform.position,pathObjects[0].position);
			Gizmos.color = Color.yellow;
			List<Transform> newObjectList = new List<Transform> (pathObjects);
			newObjectList.Insert (0, transform);
			for (int i = 0; i < newObjectList.Count; i++) {
				// Skips the first index and the last two. With this transform plus points A, B and
				// C (count 4), only index 1 is drawn, the segment from A to B.
				if (i == 0 || i == newObjectList.Count - 2 || i == newObjectList.Count - 1) {continue; }
				DisplayCatmullRomSpline(i,newObjectList);
			}
		}
	}

	/// <summary>
	/// Uniform Catmull-Rom: it returns p1 at t 0 and p2 at t 1.
	/// </summary>
	Vector3 ReturnCatmullRom(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) {
		Vector3 a = 0.5f * (2f * p1);
		Vector3 b = 0.5f * (p2 - p0);
		Vector3 c = 0.5f * (2f * p0 - 5f * p1 + 4f * p2 - p3);
		Vector3 d = 0.5f * (-p0 + 3f * p1 - 3f * p2 + p3);
		return a + (b * t) + (c * t * t) + (d * t * t * t);
	}

	void DisplayCatmullRomSpline(int pos, List<Transform> objects){
		Vector3 p0 = objects[ClampListPos(pos - 1,objects)].position;
		Vector3 p1 = objects[pos].position;
		Vector3 p2 = objects[ClampListPos(pos + 1,objects)].position;
		Vector3 p3 = objects[ClampListPos(pos + 2,objects)].position;
		Vector3 lastPos = Vector3.zero;
		// Samples t at 0, 0.1 and so on. The line after the loop joins the last sample to p2, the
		// curve's value at t 1.
		for (float t = 0; t < 1; t += 0.1f) {
			Vector3 newPos = ReturnCatmullRom(t,p0,p1,p2,p3);
			if (t == 0) {
				lastPos = newPos;
			}
			else {
				Gizmos.DrawLine(lastPos, newPos);
				lastPos = newPos;
			}
		}
		Gizmos.DrawLine(lastPos, p2);
	}

	/// <summary>
	/// Wraps indices: -1 becomes the last index, Count becomes 0, and anything above Count becomes
	/// 1. For example, with count 5, 5 maps to 0 and 6 maps to 1.
	/// </summary>
	int ClampListPos(int pos,List<Transform> objects){
		if (pos < 0) {
			pos = objects.Count - 1;
		}
		if (pos > objects.Count) {
			pos = 1;
		}
		else if (pos > objects.Count - 1) {
			pos = 0;
		}
		return pos;
	}
}
