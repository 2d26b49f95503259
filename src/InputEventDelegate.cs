/// <summary>
/// Handler for InputCenter.OnInput, given the command code a provider stands for.
/// </summary>
public delegate void InputEventDelegate(InputEventCode code);
