using System;
using System.Collections.Generic;
using UnityEngine;

//Special static messenger that gets context of types within the broadcast
public static class Messenger {
	#region Helper methods

	//Adds the delegate to the event table
	public static void AddListener(string eventType, Callback handler) {
		// The indexer on the next line throws KeyNotFoundException when eventType has no entry, so
		// this call has to leave an entry for eventType before it runs.
		MessengerInternal.OnListenerAdding(eventType, handler);
		// Combine appends, so handlers run in the order they were added. Adding the same handler
		// twice makes it run twice per broadcast.
		eventTable[eventType] = (Callback)Callback.Combine(eventTable[eventType], handler);
	}
	
	//Removes the delegate from the event table
	public static void RemoveListener(string eventType, Callback handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		// Remove takes out the last matching occurrence only. If a handler was added twice, it
		// stays registered once.
		eventTable[eventType] = (Callback)Callback.Remove(eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
	}
	#endregion

	#region Broadcast methods

	//No parameters
	public static void Broadcast(string eventType) {
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}

	//Self define how to send out the broadcast
	public static void Broadcast(string eventType, MessengerMode mode) {
		// Callbacks run only when the stored delegate's type exactly matches Callback. An entry of
		// another arity for the same name throws instead of being skipped.
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		// An event name with no entry is a silent no-op.
		if (eventTable.TryGetValue(eventType, out d)) {
			var callback = d as Callback;
				
			if (callback != null) {
				callback();
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
	#endregion

    /// <summary>
    /// This table is shared with every generic Messenger variant, so one event name can hold only
    /// one callback signature.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
}

//One parameter
public static class Messenger<T> {
	#region Helper methods

	//Adds the delegate to the event table
	public static void AddListener(string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		// As in the non-generic version, eventType must already have an entry or the indexer
		// throws.
		eventTable[eventType] = (Callback<T>)Callback<T>.Combine(eventTable[eventType], handler);
	}

	//Removes the delegate from the event table
	public static void RemoveListener(string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T>)Callback<T>.Remove(eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
				
	}
	#endregion
	#region Broadcast methods
	//1 parameters
	public static void Broadcast(string eventType, T arg1) {
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}

	//1 parameters
	//Self define how to send out the broadcast
	public static void Broadcast(string eventType, T arg1, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		//Try to get the Delegate according to the eventType
		if (eventTable.TryGetValue(eventType, out d)) {
			// The "as" cast fails when the listener was registered with a different T, and that
			// fails the whole broadcast.
			var callback = d as Callback<T>;
				
			if (callback != null) {
				callback(arg1);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
	#endregion

    /// <summary>
    /// This is the same table object for every T, so the event name alone identifies the listener
    /// list.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

}

//Two parameters
public static class Messenger<T, U> {
	#region Helper methods

	//Adds the delegate to the event table
	public static void AddListener(string eventType, Callback<T, U> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U>)Callback<T, U>.Combine(eventTable[eventType], handler);
	}
    
	
	//Removes the delegate from the event table
	public static void RemoveListener(string eventType, Callback<T, U> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U>)Callback<T, U>.Remove(eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
				
	}
	#endregion
	#region Broadcast methods
	//2 parameters
	public static void Broadcast(string eventType, T arg1, U arg2) {
		Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
	}
    
	//2 parameters
	public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			// A listener registered under the same name with other argument types makes this cast
			// null, and the broadcast then throws.
			var callback = d as Callback<T, U>;
				
			if (callback != null) {
				callback(arg1, arg2);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
	#endregion

    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

}

//Three parameters
public static class Messenger<T, U, V> {
	#region Helper methods
	
	//Adds the delegate to the event table
	public static void AddListener(string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>)Callback<T, U, V>.Combine(eventTable[eventType], handler);
	}
    
	
	//Removes the delegate from the event table
	public static void RemoveListener(string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>)Callback<T, U, V>.Remove(eventTable[eventType], handler);
		MessengerInternal.OnListenerRemoved(eventType);
				
	}
	#endregion

	#region Broadcast methods
	//3 parameters
	public static void Broadcast(string eventType, T arg1, U arg2, V arg3) {
		Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
	}
    
	//3 parameters
	public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			// The cast needs T, U and V to match the registration exactly. Base or derived types
			// do not match.
			var callback = d as Callback<T, U, V>;
				
			if (callback != null) {
				callback(arg1, arg2, arg3);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
	#endregion

    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
}
