/// <summary>
/// A focusable whose children sit in the cells of a grid; one cell has focus at a time.
/// </summary>
public interface IFocusGrid : IFocusable {
}
