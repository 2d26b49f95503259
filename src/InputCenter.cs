/*
 * Builds a fixed set of named input providers at startup, each wired by a closure to the command
 * code it reports, and polls all of them every frame. Buttons report on their down event, while
 * each pad axis reports one code for its negative side and another for its positive side; the
 * balance axis is polled but wired to nothing. Listeners of OnInput receive only the code, not the
 * device, and this class only ever sets currentInputType to TOUCH.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the keyboard and pad input providers, found by id. Checks them every frame and raises
/// OnInput with the code each one stands for; a touch sets the input type back to TOUCH.
/// </summary>
public class InputCenter : MonoBehaviour
{
    /// <summary>
    /// Passed to every InputPadAxis as its threshold, the balance axis included.
    /// </summary>
    private const float THRESHOLD = 0.5f;

    /// <summary>
    /// Set in Awake, so it is null until an InputCenter has woken.
    /// </summary>
    private static InputCenter _instance;

    /// <summary>
    /// Searched front to back by Find, so with duplicate ids the first one added wins.
    /// </summary>
    private List<InputProvider> providers = new List<InputProvider>();

    public event InputEventDelegate OnInput;

    public static InputCenter instance
    {
        get { return _instance; }
    }

    public InputType currentInputType { get; set; }

    void Awake()
    {
        // Providers are made in Awake, so other scripts can Find them in Start.
        _instance = this;
        currentInputType = InputType.TOUCH;

        AddButton("KeyboardUp", InputType.KEYBOARD, InputEventCode.UP);
        AddButton("KeyboardDown", InputType.KEYBOARD, InputEventCode.DOWN);
        AddButton("KeyboardLeft", InputType.KEYBOARD, InputEventCode.LEFT);
        AddButton("KeyboardRight", InputType.KEYBOARD, InputEventCode.RIGHT);
        AddButton("KeyboardSelect", InputType.KEYBOARD, InputEventCode.SELECT);
        AddButton("KeyboardCancel", InputType.KEYBOARD, InputEventCode.CANCEL);
        AddButton("KeyboardPause", InputType.KEYBOARD, InputEventCode.PAUSE);
        AddButton("KeyboardShuffle", InputType.KEYBOARD, InputEventCode.SHUFFLE);
        AddButton("KeyboardSUp", InputType.KEYBOARD, InputEventCode.S_UP);
        AddButton("KeyboardSDown", InputType.KEYBOARD, InputEventCode.S_DOWN);
        AddButton("KeyboardGoHype", InputType.KEYBOARD, InputEventCode.K_GO_HYPE);
        AddButton("TapLeft", InputType.KEYBOARD, InputEventCode.LEFT_TAP);
        AddButton("TapRight", InputType.KEYBOARD, InputEventCode.RIGHT_TAP);
        AddButton("PadSelect", InputType.PAD, InputEventCode.SELECT);
        AddButton("PadCancel", InputType.PAD, InputEventCode.CANCEL);
        AddButton("PadPause", InputType.PAD, InputEventCode.PAUSE);

        AddAxis("PadLeftHorizontal", InputType.PAD, InputEventCode.LEFT, InputEventCode.RIGHT);
        // Negative vertical deflection maps to DOWN and positive to UP.
        AddAxis("PadLeftVertical", InputType.PAD, InputEventCode.DOWN, InputEventCode.UP);
        AddAxis("PadRightVertical", InputType.PAD, InputEventCode.S_DOWN, InputEventCode.S_UP);
        // Read for its amount only (the balance indicator).
        providers.Add(new InputPadAxis("KeyboardBalanceAxis", InputType.KEYBOARD, THRESHOLD));
    }

    void Update()
    {
        // Any touch this frame switches back to TOUCH before the providers are checked.
        if (Input.touchCount > 0)
            currentInputType = InputType.TOUCH;

        foreach (InputProvider provider in providers)
            provider.Check();
    }

    public InputProvider Find(string id)
    {
        foreach (InputProvider provider in providers)
        {
            if (provider.id == id)
                return provider;
        }

        // Null for an unknown id, so callers must check the result.
        return null;
    }

    private void AddButton(string id, InputType type, InputEventCode code)
    {
        InputButton button = new InputButton(id, type);
        // The closure captures this call's code, so each button fires its own command.
        button.OnDown += delegate { FireInput(code); };
        providers.Add(button);
    }

    private void AddAxis(string id, InputType type, InputEventCode negative, InputEventCode positive)
    {
        InputPadAxis axis = new InputPadAxis(id, type, THRESHOLD);
        axis.OnNegative += delegate { FireInput(negative); };
        axis.OnPositive += delegate { FireInput(positive); };
        providers.Add(axis);
    }

    private void FireInput(InputEventCode code)
    {
        // With no subscribers the code is dropped.
        if (OnInput != null)
            OnInput(code);
    }
}
