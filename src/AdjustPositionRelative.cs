/*
 * Keeps this object at a fixed offset from a reference transform while both are rescaled.
 * PreAdjust captures the offset before anything moves. Adjust then asks the reference to adjust
 * itself and places this object at the reference position minus the stored offset. When scale
 * adjustment is on, the offset is scaled again and reapplied, so the position is set twice in one
 * Adjust.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AdjustPositionRelative : AdjustPosition {

    public Transform relativeto;
    public float tran_x = 0;
    public float tran_y = 0;
    private Vector3 relativePosition;
    public bool keep_distance = true;

    public override void PreAdjust()
    {
        // Must run before either object moves. The broadcast order in AdjustOrganizer (PreAdjust
        // before Adjust) provides this.
        relativePosition = relativeto.transform.position - transform.position;
    }

    protected override void AdjustOriginalPosition()
    {
        // The reference adjusts first so this object follows its new position. The reference's
        // done flag stops a second scaling when the broadcast reaches it later.
        relativeto.SendMessage("Adjust");

        transform.position = relativeto.transform.position - relativePosition;
    }

    protected override void AdjustOriginalScale()
    {
        base.AdjustOriginalScale();

        // The reference is expected to carry an AdjustPosition component, whose scale ratios are
        // read below.
        AdjustPosition r_position = relativeto.gameObject.GetComponent<AdjustPosition>();

        // keep_distance scales the offset by the mean of both objects' applied scale factors. For
        // example, 1.25 and 1.75 give 1.5. Otherwise the offset uses this object's screen ratios.
        if (keep_distance)
        {
            tran_x = (scale_ratio_x + r_position.scale_ratio_x) / 2;
            tran_y = (scale_ratio_y + r_position.scale_ratio_y) / 2;
        }
        else
        {
            tran_x = x_ratio;
            tran_y = y_ratio;
        }

        relativePosition = new Vector3(relativePosition.x * tran_x, relativePosition.y * tran_y, relativePosition.z);
        transform.position = relativeto.transform.position - relativePosition;
    }
}
