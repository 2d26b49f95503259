/*
 * Stores input bindings in insertion order and looks them up by event code. Duplicate codes are
 * accepted, but GetBinding returns only the first one added for a code. When nothing matches, it
 * returns false with a null binding.
 */
using System.Collections.Generic;

public class InputBindingTable
{
    private List<InputBinding> bindings;

    public InputBindingTable()
    {
        bindings = new List<InputBinding>();
    }

    public void AddBinding(InputBinding binding)
    {
        bindings.Add(binding);
    }

    public void AddBinding(InputEventCode code, BindingDelegate to)
    {
        AddBinding(new InputBinding(code, to));
    }
    
    public bool GetBinding(InputEventCode inputEventCode, out InputBinding binding)
    {
        binding = null;

        foreach (InputBinding b in bindings)
        {
            if (b.code == inputEventCode)
            {
                binding = b;
                return true;
            }
        }

        return false;
    }
}
