using System;
using System.Collections.Generic;

//How a broadcast treats an event that nobody listens to
public enum MessengerMode {
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER
}

//Shared event table and checks behind every Messenger variant
public static class MessengerInternal {
	
	/// <summary>
	/// One entry per event name; each entry holds the combined listeners of a single callback
	/// type.
	/// </summary>
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;
	
	#region Listener checks
	
	//Makes sure the event has an entry, and that the new listener has the type of those already there
	public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded) {
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d)) {
			eventTable.Add(eventType, null);
			return;
		}
		
		if (d != null && listenerBeingAdded != null && d.GetType() != listenerBeingAdded.GetType()) {
			throw new ListenerException(string.Format("Cannot add a {0} listener to event '{1}': it already has {2} listeners.", listenerBeingAdded.GetType().Name, eventType, d.GetType().Name));
		}
	}
	
	//Makes sure there is a listener of the same type to remove
	public static void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved) {
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d) || d == null) {
			throw new ListenerException(string.Format("Cannot remove a listener from event '{0}': it has no listeners.", eventType));
		}
		
		if (listenerBeingRemoved != null && d.GetType() != listenerBeingRemoved.GetType()) {
			throw new ListenerException(string.Format("Cannot remove a {0} listener from event '{1}': its listeners are {2}.", listenerBeingRemoved.GetType().Name, eventType, d.GetType().Name));
		}
	}
	
	//Drops the entry once its last listener is gone
	public static void OnListenerRemoved(string eventType) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d) && d == null) {
			eventTable.Remove(eventType);
		}
	}
	
	#endregion
	
	#region Broadcast checks
	
	//In REQUIRE_LISTENER mode, an event without listeners is an error
	public static void OnBroadcasting(string eventType, MessengerMode mode) {
		if (mode != MessengerMode.REQUIRE_LISTENER)
			return;
		
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d) || d == null) {
			throw new BroadcastException(string.Format("Event '{0}' was broadcast with no listener.", eventType));
		}
	}
	
	//For a broadcast whose arguments do not match the listeners' callback type
	public static BroadcastException CreateBroadcastSignatureException(string eventType) {
		return new BroadcastException(string.Format("Event '{0}' was broadcast with arguments that do not match its listeners' callback type.", eventType));
	}
	
	#endregion
	
	#region Exceptions
	
	public class BroadcastException : Exception {
		public BroadcastException(string msg) : base(msg) {
		}
	}
	
	public class ListenerException : Exception {
		public ListenerException(string msg) : base(msg) {
		}
	}
	
	#endregion
}
