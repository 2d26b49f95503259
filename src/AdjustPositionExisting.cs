/*
 * Turns off the inherited screen adjustment: Adjust is overridden with an empty body.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AdjustPositionExisting : AdjustPosition {

    public override void Adjust()
    {
        //Do nothing
    }
}
