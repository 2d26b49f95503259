/*
 * Base focusable component. Each focusable holds a child list, an input binding table, an id, a
 * sort index, a disabled flag, and events that let handlers hook into its lifecycle. Init raises
 * OnInit and then initialises each child depth-first. InitBindings sorts children by index before
 * raising OnInitBindings. Input handling runs the first binding for a code, and when none exists
 * it raises OnInput instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Comparers
{
    /// <summary>
    /// Sorts ascending by index. List.Sort is not stable, so children with equal indices may swap
    /// order.
    /// </summary>
    public static int Focusable(IFocusable a, IFocusable b)
    {
        return a.index.CompareTo(b.index);
    }
}

public class MonoFocusable : MonoBehaviour, IFocusable
{
    //Editor hooks
    public string fid;
    public int findex;

    // Interface fields    
    private List<IFocusable> _children = new List<IFocusable>();
    private InputBindingTable _bindings = new InputBindingTable();

    // Interface properties

    public List<IFocusable> children
    {
        get { return _children; }
    }

    public InputBindingTable bindings
    {
        get { return _bindings; }
    }

    public string id { get; set; }

    public int index { get; set; }

    public bool disabled { get; set; }

    // Focusable Methods

    #region FindChild

    public virtual bool FindChild(string id, out IFocusable focusable)
    {
        focusable = null;

        // Basic search for direct child
        foreach (IFocusable f in children)
        {
            // Uses string.CompareTo, which compares culture-sensitively. Only direct children are
            // searched.
            if (f.id.CompareTo(id) == 0)
            {
                focusable = f;
                return true;
            }
            // No recursive search
        }

        // No child was found with this id.
        return false;
    }

    #endregion

    #region AddChild

    public virtual bool AddChild(IFocusable focusable)
    {
        IFocusable temp;

        // Only children with unique ids can be registered
        if (FindChild(focusable.id, out temp))
        {
            Debug.LogError(string.Format("[MonoFocusable - '{0}'] Unable to add child. Already has a child with id '{1}'.", id, focusable.id));
            return false;
        }

        // Add to child list
        children.Add(focusable);

        return true;
    }    

    #endregion
    
    #region Init

    public event FocusableEventDelegate OnInit;

    /// <summary>
    /// The parent's OnInit fires before any child's Init, so handlers for a parent run before those
    /// of its descendants.
    /// </summary>
    public virtual void Init()
    {
        if (OnInit != null)
            OnInit(this);

        foreach (IFocusable f in children)
        {
            f.Init();
        }
    }

    #endregion    

    #region RemoveChild

    public virtual bool RemoveChild(IFocusable focusable)
    {
        IFocusable temp;

        // Looks the child up by id before removing this object reference from the list.
        if (!FindChild(focusable.id, out temp))
        {
            Debug.LogError(string.Format("[MonoFocusable - '{0}'] Unable to remove child. No child was found with id '{1}'.", id, focusable.id));
            return false;
        }

        // Remove from child list
        children.Remove(focusable);

        return true;
    }

    #endregion

    #region FocusGained

    public event FocusableEventDelegate OnFocusGained;

    public virtual void FocusGained()
    {
        if (OnFocusGained != null)
            OnFocusGained(this);
    }

    #endregion

    #region FocusLost

    public event FocusableEventDelegate OnFocusLost;

    public virtual void FocusLost()
    {
        if (OnFocusLost != null)
            OnFocusLost(this);
    }

    #endregion

    #region ProcessInput

    public virtual void ProcessInput(InputEventCode inputEventCode)
    {
        CheckBindings(inputEventCode);
    }

    /// <summary>
    /// Returns true only when a binding ran. Unbound codes go to OnInput and return false, which
    /// subclasses use to decide whether to forward the input to a child.
    /// </summary>
    public bool CheckBindings(InputEventCode inputEventCode)
    {
        InputBinding binding;

        if (bindings.GetBinding(inputEventCode, out binding))
        {
            binding.execute();

            return true;
        }

        if (OnInput != null)
            OnInput(this, inputEventCode);

        return false;
    }

    #endregion

    #region Popped

    /// <summary>
    /// FocusController.Pop calls this after FocusLost.
    /// </summary>
    public virtual void Popped()
    {

    }

    #endregion

    #region Pushed

    public virtual void Pushed()
    {

    }

    #endregion

    #region InitBindings

    public event FocusableEventDelegate OnInitBindings; 

    public virtual void InitBindings()
    {
        // Sorting first means that, when OnInitBindings handlers run, positional child indices
        // follow each child's index value.
        children.Sort(Comparers.Focusable);

        if (OnInitBindings != null)
            OnInitBindings(this);
    }

    #endregion

    #region ToString

    public override string ToString()
    {
        return string.Format("[{0} '{1}']", GetType().Name, id);
    }

    #endregion

    #region Focusable Events

    public event FocusableInputEventDelegate OnInput;

    #endregion
}
