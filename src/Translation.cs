/// <summary>
/// Texts of labels (FontTextShadow, FontTextTrans) are written in English in the scenes: that text,
/// lower-cased, is the key of the label in the current language's MenuTexts table. A label with no
/// entry keeps its text; a label written in capitals stays in capitals.
/// </summary>
public static class Translation {

	public static string GetString(string text) {
		string translated = LanguageManager.instance.GetTranslatedString("MenuTexts", text.Trim().ToLower());

		if (translated == string.Empty) {
			return text;
		}

		if (text == text.ToUpper()) {
			return translated.ToUpper();
		}

		return translated;
	}
}
