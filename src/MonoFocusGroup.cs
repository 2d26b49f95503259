/// <summary>
/// Focusable that ignores every input. Its activeChild has a private setter.
/// </summary>
public class MonoFocusGroup : MonoFocusable
{
    public IFocusable activeChild { get; private set; }

    public override void ProcessInput(InputEventCode inputEventCode)
    {
        
    }
}
