public delegate void FocusGridEventDelegate(IFocusGrid grid);

/// <summary>
/// Grid of focusables addressed by row and column; empty cells are null and are skipped by the
/// navigation searches.
/// </summary>
public class ObjectFocusGrid : ObjectFocusable, IFocusGrid{
	
	#region events
	
	public event FocusGridEventDelegate OnIndexChanged;
	private void FireIndexChanged()			{ if(OnIndexChanged != null) OnIndexChanged(this); }
	
	#endregion
	
	#region Focusable Methods
	
	#region RequestActions
	
	public void FocusChildUp(){
		GridIndex index;
		// Up searches toward lower row numbers, since SEARCH_DIRECTION.DOWN is added to the row
		// index; only moves and fires when a different row is found.
		if( GetNextRowChild( current, SEARCH_DIRECTION.DOWN, out index ) ){ // In the grid the up is down
			current = index;
			FireIndexChanged();
		}
	}
	public void FocusChildDown(){
		GridIndex index;
		if( GetNextRowChild( current, SEARCH_DIRECTION.UP, out index ) ){ // In the grid the down is up
			current = index;
			FireIndexChanged();
		}
	}
	public void FocusChildLeft(){
		GridIndex index;
		if( GetNextColumnChild( current, SEARCH_DIRECTION.DOWN, out index ) ){ // In the grid the left is down
			current = index;
			FireIndexChanged();
		}
	}
	public void FocusChildRight(){
		GridIndex index;
		if( GetNextColumnChild( current, SEARCH_DIRECTION.UP, out index ) ){ // In the grid the right is up
			current = index;
			FireIndexChanged();
		}
	}
	/// <summary>
	/// Sets the cell directly with no bounds, null or disabled check, and always fires
	/// OnIndexChanged.
	/// </summary>
	public void RequestInitialIndex( GridIndex index ){
		current = index;
		FireIndexChanged();
	}
	
	#endregion
	
	#endregion
	
	/// <summary>
	/// Steps the row by the direction's integer value until a non-null, enabled cell is found. With
	/// loop off, hitting an edge falls back to the current row (with loop on the search comes round
	/// to it) and stops there, so true means the focus moved.
	/// </summary>
	public bool GetNextRowChild( GridIndex current, SEARCH_DIRECTION direction, out GridIndex next ){
		next = new GridIndex( current.row, current.column );
		do{
			next.row += (int)direction;
			if(next.row == -1){
				if(loop)
					next.row = grid.GetLength(0) - 1;
				else
					next.row = current.row;
			}
			// With loop on, stepping past the last row wraps to row 0, so a 3-row grid moving up
			// from row 2 lands on row 0.
			if(next.row == grid.GetLength(0)){
				if(loop)
					next.row = 0;
				else
					next.row = current.row;
			}
		}while( next.row != current.row && (grid[next.row, next.column] == null || grid[next.row, current.column].disabled) );
		return next.row != current.row; // if our new row differs from our row
	}
	
	/// <summary>
	/// Same search as GetNextRowChild but along the columns of the current row.
	/// </summary>
	public bool GetNextColumnChild( GridIndex current, SEARCH_DIRECTION direction, out GridIndex next ){
		next = new GridIndex( current.row, current.column );
		do{
			next.column += (int)direction;
			if(next.column == -1){
				if(loop)
					next.column = grid.GetLength(1) - 1;
				else
					next.column = current.column;
			}
			if(next.column == grid.GetLength(1)){
				if(loop)
					next.column = 0;
				else
					next.column = current.column;
			}
		}while( next.column != current.column && (grid[next.row, next.column] == null || grid[next.row, next.column].disabled) );
		return next.column != current.column; // if our new column differs from our column
	}
	
	#region Private
	
	private IFocusable[,] grid;
	
	/// <summary>
	/// Cells start empty; looping is off until a caller turns it on.
	/// </summary>
	public ObjectFocusGrid( string id, int index, int rows, int columns ) : base( id, index ){
		grid = new IFocusable[rows, columns];
		loop = false;
	}
	
	#endregion
	
	#region Implementation
	
	public GridIndex current	{get; private set;}
	public bool loop			{get; set;}
	
	/// <summary>
	/// The focused cell receives the focus change as well, so current must point at a non-null cell
	/// first.
	/// </summary>
	public override void FocusGained (){
		base.FocusGained ();
		grid[current.row, current.column].FocusGained();
	}
	
	public override void FocusLost (){
		base.FocusLost ();
		grid[current.row, current.column].FocusLost();
	}
	
	/// <summary>
	/// Empty cells are skipped; only placed cells get their bindings initialised.
	/// </summary>
	public override void InitBindings (){
		base.InitBindings ();
		for(int row=0; row<grid.GetLength(0);row++)
			for(int col=0;col<grid.GetLength(1);col++)
				if(grid[row,col] != null)
					grid[row,col].InitBindings();
	}
	
	#endregion
}
