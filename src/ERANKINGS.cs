/// <summary>
/// Ranks, worst to best: a higher value is a better rank (Level.SetRank, EndResults).
/// </summary>
public enum ERANKINGS {
	E_R_D = 0,
	E_R_C = 1,
	E_R_B = 2,
	E_R_A = 3,
	E_R_S = 4
}
