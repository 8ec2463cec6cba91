using UnityEngine;

//Sets the distance RTP on an Audio Event
public class RTPDistanceParameterSetter : MonoBehaviour {
		public string eventName;
		public string parameterName;
		public Transform distanceObject;

		/// <summary>
		/// Feeds the distance to distanceObject into the event parameter every physics step.
		/// </summary>
		void FixedUpdate () {
				float newValue = Vector3.Distance(transform.position, distanceObject.position);
				Fabric.EventManager.Instance.SetParameter(eventName, parameterName, newValue, gameObject);
		}
}
