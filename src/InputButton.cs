/// <summary>
/// Polls the Unity input button named by id and raises events for it. OnHold fires every frame the
/// button is down. OnDown fires on the press frame after hold is set true. OnUp fires on the
/// release frame before hold is cleared. On the press frame both OnHold and OnDown fire. DoCheck
/// returns true when any of these states was seen, which lets InputProvider.Check mark this
/// provider's input type as current.
/// </summary>
public class InputButton : InputProvider
{
    public event ProviderDelegate OnHold;
    public event ProviderDelegate OnDown;
    public event ProviderDelegate OnUp;

    public bool hold { get; private set; }

    public InputButton(string id, InputType type) : base(id, type)
    {
        hold = false;
    }

    private void FireHold()
    {
        if (OnHold != null)
            OnHold();
    }

    private void FireUp()
    {
        if (OnUp != null)
            OnUp();
    }

    private void FireDown()
    {
        if (OnDown != null)
            OnDown();
    }

    protected override bool DoCheck()
    {
        bool captured = false;

        if (UnityEngine.Input.GetButton(id))
        {
            FireHold();
            captured = true;
        }

        if (UnityEngine.Input.GetButtonDown(id))
        {
            hold = true;
            FireDown();
            captured = true;
        }

        if (UnityEngine.Input.GetButtonUp(id))
        {
            FireUp();
            hold = false;
            captured = true;
        }

        return captured;
    }
}
