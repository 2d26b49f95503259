/// <summary>
/// Pairs an input event code with the delegate to run for it. Both are fixed at construction.
/// </summary>
public class InputBinding
{
    public InputEventCode code { get; private set; }
    public BindingDelegate execute { get; private set; }

    public InputBinding(InputEventCode code, BindingDelegate to)
    {
        this.code = code;
        this.execute = to;
    }
}
