/*
 * Focusable that keeps an ordered list of children with one current index. Input goes to the
 * list's own bindings first and otherwise to the current child. ChangeToNextChild and
 * ChangeToPreviousChild search for the next enabled child, wrapping when loop is on. Assigning
 * current moves focus from the old child to the new one and fires OnIndexChanged.
 */
using UnityEngine;

public class MonoFocusList : MonoFocusable, IFocusList
{
    public event FocusListEventDelegate OnIndexChanged;

    private int _current;
    
    public int current
    {
        get { return _current; }
        private set
        {
            // Assigning the same index does nothing, so no focus calls are made and no event
            // fires.
            if (value == _current)
                return;

            children[_current].FocusLost();

            _current = value;

            children[_current].FocusGained();

            FireIndexChangedEvent();
        }
    }

    public bool loop { get; set; } 

    public override void ProcessInput(InputEventCode inputEventCode)
    {
        //Bindings take priority
        if (CheckBindings(inputEventCode))
        {
           return;
        }

        //Anything else gets sent to the current active child
        children[current].ProcessInput(inputEventCode);
    }
    
    // Logic
    public virtual void ChangeToNextChild()
    {        
        int next = FindNextEnabledChild(current, SEARCH_DIRECTION.UP);

        current = next;
    }

    /// <summary>
    /// Without loop, stepping past either end snaps back to current, which ends the search at
    /// current when that child is enabled. With loop on and four children, stepping past index 3
    /// comes back to 0. loopCount allows at most Count + 1 steps, so a list whose children are all
    /// disabled ends wherever the last step landed, possibly on a disabled child.
    /// </summary>
    private int FindNextEnabledChild(int current, SEARCH_DIRECTION direction)
    {
        int next = current;

        int loopCount = 0;

        // Find next not null child
        do
        {
            loopCount++;
            next += (int)direction;

            if (next == -1)
                if (loop)
                    next = children.Count - 1;
                else
                    next = current;

            if (next == children.Count)
                if (loop)
                    next = 0;
                else
                    next = current;

        } while (next >= 0 && children[next].disabled && loopCount <= children.Count);

        return next;
    }

    public virtual void ChangeToPreviousChild()
    {
        int next = FindNextEnabledChild(current, SEARCH_DIRECTION.DOWN);        

        current = next;
    }

    /// <summary>
    /// Sets the index directly, without calling FocusLost or FocusGained on any child.
    /// </summary>
    public void RequestInitialIndex(int index)
    {
        //Will not send index changed
        _current = index;

        if (children[_current].disabled)
        {
            Debug.LogWarning(string.Format("[MonoFocusList '{0}'] Unable to set index to {1}, child is disabled. Will try and find the next enabled child.", id, _current));

            int next = FindNextEnabledChild(_current, SEARCH_DIRECTION.UP);

            // If no other enabled child is found, the method returns with the disabled index still
            // stored and fires no event.
            if (next == _current)
                return;

            _current = next;
        }

        // Reached after a direct set or a successful fallback, so listeners see the final index.
        FireIndexChangedEvent();
    }

    public override void FocusGained()
    {
        base.FocusGained();

        // The list's own FocusGained event fires before focus passes to the current child.
        children[current].FocusGained();
    }

    public override void FocusLost()
    {
        base.FocusLost();

        children[current].FocusLost();
    }

    //Events
    private void FireIndexChangedEvent()
    {
        if (OnIndexChanged != null)
            OnIndexChanged(this);
    }

    public override void InitBindings()
    {
        base.InitBindings();

        // base.InitBindings has just re-sorted children by index, so current now refers to a
        // position in that sorted order.
        foreach (IFocusable f in children)
        {
            f.InitBindings();
        }
    }
}
