// Stand-in for the Fabric audio middleware's EventListener: names the event that reaches the components on its object.
using UnityEngine;

namespace Fabric {
	public class EventListener : MonoBehaviour {
		public string _eventName;
	}
}
