/// <summary>
/// Tap results. PERFECT and GOOD must be 0 and 1 (AI draws 0 to 3, ScoreManager counts
/// results up to GOOD as successes).
/// </summary>
public enum ERESULT {
	E_R_PERFECT = 0,
	E_R_GOOD = 1,
	E_R_EARLY = 2,
	E_R_LATE = 3,
	E_R_MISSED = 4,
	E_R_UPPERBODY = 5
}
