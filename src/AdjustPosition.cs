/*
 * Rescales a transform from a 480×320 reference layout to the current screen, once per component,
 * because the done flag stops later Adjust calls. With keep_aspect, the smaller of the two screen
 * ratios is used on both axes. Position is always scaled unless adjust_position is off, and local
 * scale is scaled only when adjust_scale is on. Subclasses replace the position and scale steps
 * while keeping this order: ratios first, then position, then scale.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AdjustPosition : MonoBehaviour {

    public bool done = false;
    public bool adjust_position = true;
    public bool adjust_scale = false;
    public float y_ratio;
    public float x_ratio;
    public float scale_ratio_x;
    public float scale_ratio_y;
    public bool keep_aspect;
    public float maxscale = 1.0f;

    public virtual void Adjust()
    {
        if (done)
        {
            return;
        }
        // Ratios are screen size over the reference size. For example, a 960×480 screen gives
        // x_ratio 2 and y_ratio 1.5, and keep_aspect turns both into 1.5.
        x_ratio = Screen.width / 480f;
        y_ratio = Screen.height / 320f;

        var aspect = x_ratio;
        if (y_ratio < x_ratio)
        {
            aspect = y_ratio;
        }

        if (keep_aspect)
        {
            x_ratio = aspect;
            y_ratio = aspect;
        }

        if (adjust_position)
        {
            AdjustOriginalPosition();
        }

        if (adjust_scale)
        {
            AdjustOriginalScale();
        }

        done = true;
    }

    public virtual void PreAdjust()
    {
    }

    protected virtual void AdjustOriginalPosition()
    {
        Vector3 pos = transform.position;

        pos.x *= x_ratio;
        pos.y *= y_ratio;

        transform.position = pos;
    }

    protected virtual void AdjustOriginalScale()
    {
        Vector3 scale = transform.localScale;
        scale.x *= x_ratio;
        scale.y *= y_ratio;
        // A maxscale of zero or less turns the cap off. Otherwise each axis is capped separately,
        // so capping can change the object's proportions.
        if (maxscale > 0)
        {
            scale.x = scale.x > maxscale ? maxscale : scale.x;
            scale.y = scale.y > maxscale ? maxscale : scale.y;
        }
        // Records the factor actually applied after capping, which relative subclasses read. For
        // example, localScale.x 0.8 with ratio 2 is capped at 1, giving scale_ratio_x 1.25.
        scale_ratio_x = scale.x / transform.localScale.x;
        scale_ratio_y = scale.y / transform.localScale.y;
        transform.localScale = scale;
    }
}
