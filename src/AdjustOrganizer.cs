/*
 * At Start, broadcasts PreAdjust, then Adjust, then StartListeningToInputType to this object and
 * its descendants. Objects that lack a handler are skipped.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AdjustOrganizer : MonoBehaviour {

    void Start()
    {
        BroadcastMessage("PreAdjust", SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("Adjust", SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("StartListeningToInputType", SendMessageOptions.DontRequireReceiver);
    }
}
