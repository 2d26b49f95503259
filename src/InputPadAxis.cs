/*
 * Turns a Unity input axis into one event for each push past a threshold, instead of one every
 * frame. Reading the axis updates amount. A push fires OnNegative or OnPositive by sign, then the
 * axis stays locked while it is held the same way past the threshold.
 */
using UnityEngine;

public class InputPadAxis : InputProvider
{
    private float prev;

    public event ProviderDelegate OnNegative;
    public event ProviderDelegate OnPositive;

    public float amount { get; private set; }
    public float threshold { get; private set; }

    public InputPadAxis(string id, InputType type, float threshold) : base(id, type)
    {
        this.threshold = threshold;
        prev = 0;
    }

    private void FireNegative()
    {
        if (OnNegative != null)
            OnNegative();
    }

    private void FirePositive()
    {
        if (OnPositive != null)
            OnPositive();
    }

    protected override bool DoCheck()
    {
        bool captured = false;

        amount = UnityEngine.Input.GetAxis(id);

        // Example with threshold 0.5: an amount of 0.8 fires positive and stores prev −0.8. A next
        // reading of 0.9 stays locked. A reading of 0.3 unlocks without firing, and a reading of
        // −0.7 unlocks and fires negative in the same frame.
        if (!AxisLocked(amount, ref prev) && AboveThreshold(amount))
        {
            captured = true;

            // Stores the negated amount, so a later reading with the same sign gives a negative
            // product in AxisLocked.
            prev = -amount;

            if (amount < 0)
                FireNegative();
            else
                FirePositive();
        }

        return captured;
    }

    private bool AxisLocked(float current, ref float prev)
    {
        // Locked while the stick is still held past the threshold in the direction that fired
        // (current and the stored prev have opposite signs).
        if (current * prev < 0 && AboveThreshold(current))
            return true;

        // Clearing prev here means that, once the axis is released or reversed, the next push is
        // no longer compared with the old direction.
        prev = 0;
        return false;
    }

    private bool AboveThreshold(float current)
    {
        return Mathf.Abs(current) > threshold;
    }
}
