/// <summary>
/// Two input modes; E_IM_INACTIVE, being zero, is the default value.
/// </summary>
public enum EInputMode {
	E_IM_INACTIVE,
	E_IM_TAP
}
