/// <summary>
/// Mutable row and column pair used as a grid cell address. ToString prints it as "[row,column]".
/// </summary>
public class GridIndex
{
    public GridIndex()
    {

    }

    public GridIndex(int row, int column)
    {
        this.row = row;
        this.column = column;
    }

    public int row { get; set; }
    public int column { get; set; }

    public override string ToString()
    {
        return string.Format("[{0},{1}]", row, column);
    }
}
