/// <summary>
/// Characters. Stored as Interface.Character and mapped back by Interface.GetPlayer; E_P_ALL is
/// the human player and the "any player" marker of tricks.
/// </summary>
public enum EPLAYER {
	E_P_ALL = 0,
	E_P_BAKEMONO = 1,
	E_P_LADY_DYE = 2,
	E_P_JUNIOR = 3,
	E_P_SONNY = 4,
	E_P_EL_LOBO = 5,
	E_P_CATIO_GUILLORY = 6,
	E_P_FROMAGGIO = 7
}
