/// <summary>
/// Languages, saved as an int ("LanguageIndex") and chosen by position in SelectLanguage's list.
/// </summary>
public enum ELANGUAGE {
	E_L_ENGLISH,
	E_L_PORTUGUESE,
	E_L_DUTCH,
	E_L_ITALIAN,
	E_L_SPANISH,
	E_L_FRENCH,
	E_L_GERMAN,
	E_L_FLEMISH
}
