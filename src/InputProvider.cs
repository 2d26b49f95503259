/// <summary>
/// Base for polled input sources. Check runs the subclass's DoCheck unless the provider is
/// disabled, and any captured input makes this provider's type InputCenter's current input type.
/// </summary>
public delegate void ProviderDelegate();

public abstract class InputProvider
{
    protected abstract bool DoCheck();

    public string id { get; private set; }
    public InputType type { get; private set; }
    public bool disabled { get; set; }

    public InputProvider(string id, InputType type)
    {
        this.id = id;
        this.type = type;
    }

    public void Check()
    {
        if (!disabled && DoCheck())
        {
            InputCenter.instance.currentInputType = this.type;
        }
    }
}
