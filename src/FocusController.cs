/*
 * Keeps a stack of focusables, of which only the top one receives input. Input comes from
 * InputCenter, subscribed in Start, and is passed to the top entry. Push and Pop send FocusLost
 * and FocusGained so focus moves between the outgoing and incoming tops. The static instance
 * refers to whichever controller ran Awake last. The class also exposes the shared highlight
 * colours.
 */
using System.Collections.Generic;
using UnityEngine;

public class FocusController : MonoBehaviour
{
    private static FocusController _instance;
    /// <summary>
    /// Colours are written as 0–255 channel values divided by 255.
    /// </summary>
    private static readonly Color YELLOW = new Color(255f / 255f, 162f / 255f, 000f / 255f);
    private static readonly Color TEXTYELLOW = new Color(252f / 255f, 252f / 255f, 000f / 255f);
    private static readonly Color WHITE = new Color(255f / 255f, 255f / 255f, 255f / 255f);

    private Stack<IFocusable> _stack;

    public static FocusController instance
    {
        get { return _instance; }
    }

    public static Color OVERCOLOR
    {
        get { return YELLOW; }
    }

    public static Color NORMALCOLOR
    {
        get { return WHITE; }
    }

    public static Color INGAMECOLOR
    {
        get { return Color.red; }
    }

    public static Color TEXTCOLOR
    {
        get { return TEXTYELLOW; }
    }

    void Awake()
    {
        _stack = new Stack<IFocusable>();

        _instance = this;
    }

    void Start()
    {
        Init();
    }

    public IFocusable current
    {
        // Stack.Peek throws InvalidOperationException when nothing has been pushed.
        get { return _stack.Peek(); }
    }

    public void Init()
    {
        InputCenter.instance.OnInput += InputReceived;
    }

    /// <summary>
    /// Order: initialise the newcomer, take focus from the old top, push, then give focus to the
    /// newcomer. Pass initialize false for an element whose Init has already run.
    /// </summary>
    public void Push(IFocusable focusable, bool initialize = true)
    {
        if (initialize)
        {
            focusable.Init();
        }

        if (_stack.Count > 0)
            _stack.Peek().FocusLost();

        _stack.Push(focusable);

        focusable.FocusGained();
    }

    public void Pop()
    {
        // Popping an empty stack throws. The removed entry gets FocusLost before Popped, and then
        // the element beneath regains focus.
        IFocusable old = _stack.Pop();
        old.FocusLost();
        old.Popped();

        if (_stack.Count > 0)
            _stack.Peek().FocusGained();
    }

    /// <summary>
    /// Stack enumeration runs from top to bottom, so the most recently pushed match wins. Each
    /// entry's own id is checked before its direct children.
    /// </summary>
    public bool Find(string id, out IFocusable focusable)
    {
        focusable = null;

        foreach (IFocusable f in _stack)
        {
            if (f.id.CompareTo(id) == 0)
            {
                focusable = f;
                return true;
            }

            if (f.FindChild(id, out focusable))
                return true;
        }

        return false;
    }

    private void InputReceived(InputEventCode code)
    {
        // Input arriving while the stack is empty is dropped.
        if (_stack.Count > 0)
            _stack.Peek().ProcessInput(code);
    }
}
