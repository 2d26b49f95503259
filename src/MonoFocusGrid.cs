/// <summary>
/// Focusable that arranges child focusables in a rows-by-columns array with one current cell.
/// Init(rows, columns) must run before cells are placed with AddChild(focusable, index). That
/// overload also lists the cell as a child, while the single-argument AddChild throws. The
/// directional moves search along the current row or column for the next non-null, enabled cell,
/// wrapping when loop is on and otherwise leaving the index unchanged. Changing current takes focus
/// from the old cell, gives it to the new cell, and fires OnIndexChanged. RequestInitialIndex sets
/// the index without any focus calls. Input goes to the grid's bindings first and otherwise to the
/// current cell.
/// </summary>
public class MonoFocusGrid : MonoFocusable, IFocusGrid
{
    private GridIndex _current;
    private IFocusable[,] grid;

    public event FocusGridEventDelegate OnIndexChanged;

    private void FireIndexChanged()
    {
        if (OnIndexChanged != null)
            OnIndexChanged(this);
    }

    public void FocusChildUp()
    {
        GridIndex next;

        if (GetNextRowChild(current, SEARCH_DIRECTION.DOWN, out next))
        {
            current = next;
            FireIndexChanged();
        }
    }

    public void FocusChildDown()
    {
        GridIndex next;

        if (GetNextRowChild(current, SEARCH_DIRECTION.UP, out next))
        {
            current = next;
            FireIndexChanged();
        }
    }

    public void FocusChildLeft()
    {
        GridIndex next;

        if (GetNextColumnChild(current, SEARCH_DIRECTION.DOWN, out next))
        {
            current = next;
            FireIndexChanged();
        }
    }

    public void FocusChildRight()
    {
        GridIndex next;

        if (GetNextColumnChild(current, SEARCH_DIRECTION.UP, out next))
        {
            current = next;
            FireIndexChanged();
        }
    }

    public void RequestInitialIndex(GridIndex index)
    {
        // Will send index changed
        _current = index;
        FireIndexChanged();
    }

    public bool GetNextRowChild(GridIndex current, SEARCH_DIRECTION direction, out GridIndex next)
    {
        next = new GridIndex(current.row, current.column); ;

        // Find next not null child
        do
        {
            // When loop is off, the row stops back at current at either edge; with loop on it comes
            // round to current. Either way the search ends there and false is returned.
            next.row += (int)direction;

            if (next.row == -1)
                if (loop)
                    next.row = grid.GetLength(0) - 1;
                else
                    next.row = current.row;

            if (next.row == grid.GetLength(0))
                if (loop)
                    next.row = 0;
                else
                    next.row = current.row;

        } while (next.row != current.row && (grid[next.row, next.column] == null || grid[next.row, current.column].disabled));

        return next.row != current.row;
    }

    public bool GetNextColumnChild(GridIndex current, SEARCH_DIRECTION direction, out GridIndex next)
    {
        next = new GridIndex(current.row, current.column);

        // Find next not null child
        do
        {
            next.column += (int)direction;

            if (next.column == -1)
                if (loop)
                    next.column = grid.GetLength(1) - 1;
                else
                    next.column = current.column;

            if (next.column == grid.GetLength(1))
                if (loop)
                    next.column = 0;
                else
                    next.column = current.column;

        } while (next.column != current.column && (grid[next.row, next.column] == null || grid[next.row, next.column].disabled));

        return next.column != current.column;
    }

    public GridIndex current
    {
        get { return _current; }

        private set
        {
            grid[_current.row, _current.column].FocusLost();

            _current = value;

            grid[_current.row, _current.column].FocusGained();
        }
    }

    public bool loop { get; set; }

    public void Init(int rows, int columns)
    {
        grid = new IFocusable[rows, columns];
        loop = false;
    }

    public override void FocusGained()
    {
        base.FocusGained();

        grid[current.row, current.column].FocusGained();
    }

    public override void FocusLost()
    {
        base.FocusLost();

        grid[current.row, current.column].FocusLost();
    }

    public override void InitBindings()
    {
        base.InitBindings();

        for (int i = 0; i < grid.GetLength(0); i++)
        {
            for (int j = 0; j < grid.GetLength(1); j++)
            {
                if (grid[i, j] != null)
                    grid[i, j].InitBindings();
            }
        }
    }

    public override bool AddChild(IFocusable focusable)
    {
        throw new System.NotSupportedException();
    }

    public bool AddChild(IFocusable focusable, GridIndex index)
    {
        grid[index.row, index.column] = focusable;
        // Also a child, so Init reaches the cell as it does any child.
        children.Add(focusable);
        return true;
    }

    public override void ProcessInput(InputEventCode inputEventCode)
    {
        // The grid's own bindings run first; only an input they do not bind is forwarded to the
        // current cell.
        if (CheckBindings(inputEventCode))
            return;

        grid[current.row, current.column].ProcessInput(inputEventCode);
    }
}
