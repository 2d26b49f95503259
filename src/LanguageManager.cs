/*
 * Finds assets for the current language: the language picks a folder prefix, and logical names map
 * to paths under Resources. Awake registers the instance and fills both tables, using Interface's
 * language; Start then restores a saved choice, and other scripts reach the manager through the
 * static instance.
 */
using UnityEngine;
using System.Collections;
using System;

public class LanguageManager : MonoBehaviour {
	private ELANGUAGE CurrentLang; 
	private static LanguageManager _instance = null;
	private Hashtable langResources = new Hashtable();
	private Hashtable LangPrefixes = new Hashtable();
	
	void Awake () {
		_instance = this;
		
		CurrentLang = Interface.SelectedLanguage;
		
		LangPrefixes.Add(ELANGUAGE.E_L_ENGLISH, "EN");
		LangPrefixes.Add(ELANGUAGE.E_L_PORTUGUESE, "PT");
		LangPrefixes.Add(ELANGUAGE.E_L_DUTCH, "NL");
		LangPrefixes.Add(ELANGUAGE.E_L_ITALIAN, "IT");
		LangPrefixes.Add(ELANGUAGE.E_L_SPANISH, "ES");
		LangPrefixes.Add(ELANGUAGE.E_L_FRENCH, "FR");
		LangPrefixes.Add(ELANGUAGE.E_L_GERMAN, "DE");
		LangPrefixes.Add(ELANGUAGE.E_L_FLEMISH, "VL");
		
		langResources.Add("PauzeMenu", "Menus/PauzeMenu/Menu");
		langResources.Add("Results", "Game/Results");
		langResources.Add("Score", "Game/Score");
		langResources.Add("lose", "Game/Lose");
		langResources.Add("Battle", "Walkthroughs/Battle");
		langResources.Add("DontDrop", "Walkthroughs/DontDropTheBall");
		langResources.Add("Hype", "Walkthroughs/HypeEndurance");
		langResources.Add("Time", "Walkthroughs/TimeAttack");
		langResources.Add("Tutorial", "Walkthroughs/Tutorial");
	}
	
	void Start() {
		// -1 means no language has been saved, so the language Awake took from Interface stays.
		int langIndex = Preferences.GetInt("LanguageIndex", -1);
		
		if (langIndex > -1) {
			ChangeLanguage((ELANGUAGE) langIndex);
		}
	}
	
	/// <summary>
	/// Saves the choice, copies it into Interface, and notifies the level and Game Center managers.
	/// </summary>
	public void ChangeLanguage(ELANGUAGE lang) {
		Preferences.SetInt("LanguageIndex", (int) lang);
		Interface.SelectedLanguage = lang;
		CurrentLang = lang;
		
		
		LevelManager.instance.ChangedLanguage();
		GameCenterInterface.instance.ChangeLanguage();
	}
	
	public GameObject GetTranslatedResource(string name) {
		GameObject resource;
		try {
			// English and "lose", for example, give TranslatedTextures/EN/Game/Lose.
			string filename = "TranslatedTextures/" + LangPrefixes[CurrentLang] + "/" + langResources[name];
			resource = (GameObject) Resources.Load(filename);
		} catch {
			throw new Exception("Couldn't find translation for " + name);
		}
		
		return resource;
	}
	
	void Update () {
	}
	
	public TextAsset GetTranslatedText(string name) {
		TextAsset resource;
		
		try {
			string filename = "strings/" + LangPrefixes[CurrentLang] + "/" + name;
			resource = (TextAsset) Resources.Load(filename);
		} catch {
			throw new Exception("Couldn't find translation for " + name);
		}
		
		return resource;
	}
	
	/// <summary>
	/// Splits the file into entries at ';' and each entry at '_' into a trimmed key and value. The
	/// value of the first matching key is returned, or an empty string if none matches. Given
	/// "a_One; b_Two", key "b" returns "Two".
	/// </summary>
	public string GetTranslatedString(string file, string key) {
		TextAsset t = GetTranslatedText(file);
		
		string[] lines = t.text.Split(';');
		
		foreach (string l in lines) {
			string[] keyValue = l.Split('_');
			
			if (keyValue[0].Trim() == key) {
				return keyValue[1].Trim();
			}
		}
		
		return string.Empty;
	}
	
	public static LanguageManager instance {
		get {
			// Throws until some LanguageManager's Awake has run.
			if(_instance == null){
				throw new Exception("No language manager");
			}
			return _instance;
		}
	}
}
