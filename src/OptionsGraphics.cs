/*
 * Graphics sub-screen that holds a pending resolution and fullscreen choice. Start reads both
 * indices from PlayerPrefs and shows the matching entries from the display's resolution list and a
 * two-item translated fullscreen list. The Change methods step an index and update its text. Apply
 * stores and applies the settings only if either index differs from the stored one, then reloads a
 * frontend scene.
 */
using UnityEngine;
using System;

public class OptionsGraphics : MonoBehaviour
{
	string[] resolutions;
	string[] fullscreen;
	int SelectedResolution;
	int SelectedFullScreen;
	
	public TextMesh ResoltionText;
	public TextMesh FullscreenText;
	public TextMesh ResolutionLabel;
	public TextMesh FullscreenLabel;

	public void Start()
	{
		SelectedResolution = PlayerPrefs.GetInt("SelectedResolution", 0);
		SelectedFullScreen = PlayerPrefs.GetInt("Fullscreen", 0);
		
		Resolution[] sizes = Screen.resolutions;
		resolutions = new string[sizes.Length];
		for(int i=0; i<sizes.Length; i++)
		{
			resolutions[i] = sizes[i].width + "x" + sizes[i].height;
		}
		ResoltionText.text = resolutions[SelectedResolution];
		
		fullscreen = new string[2];
		fullscreen[0] = LanguageManager.instance.GetTranslatedString("MenuTexts", "fson").ToUpper();
		fullscreen[1] = LanguageManager.instance.GetTranslatedString("MenuTexts", "fsoff").ToUpper();
		FullscreenText.text = fullscreen[SelectedFullScreen];
		
		ResolutionLabel.text = LanguageManager.instance.GetTranslatedString("MenuTexts", "resolution");
		FullscreenLabel.text = LanguageManager.instance.GetTranslatedString("MenuTexts", "fullscreen");
	}
	
	public void Close()
	{
		Destroy(this.gameObject);
	}
	
	public void ChangeResolution(int direction)
	{
		SelectedResolution += direction;
		// Steps of one stop at the ends: from the last entry, +1 stays on it, and from 0, -1 stays
		// at 0.
		if(SelectedResolution == resolutions.Length)
			SelectedResolution = resolutions.Length-1;
		if(SelectedResolution < 0)
			SelectedResolution  = 0;
		
		this.ResoltionText.text = resolutions[SelectedResolution];
	}
	
	public void ChangeFullscreen(int direction)
	{
		SelectedFullScreen += direction;
		if(SelectedFullScreen == fullscreen.Length)
			SelectedFullScreen = fullscreen.Length-1;
		if(SelectedFullScreen < 0)
			SelectedFullScreen  = 0;
		
		this.FullscreenText.text = fullscreen[SelectedFullScreen];
	}
	
	public void Apply()
	{
		bool restart = false;
		
		if(SelectedResolution != PlayerPrefs.GetInt("SelectedResolution", 0))
			restart = true;
		
		if(SelectedFullScreen != PlayerPrefs.GetInt("Fullscreen", 0))
			restart = true;
		
		if(restart)
		{
			PlayerPrefs.SetInt("SelectedResolution", SelectedResolution);
			PlayerPrefs.SetInt("Fullscreen", SelectedFullScreen);
			
			Resolution Res = Screen.resolutions[PlayerPrefs.GetInt("SelectedResolution", 0)];
			
			// Index 0 means fullscreen, because the third argument is true only when the stored
			// value is 0.
			Screen.SetResolution(Res.width,Res.height,PlayerPrefs.GetInt("Fullscreen")==0);
			
			Application.LoadLevel("0Frontend_old");
		}
	}
}
