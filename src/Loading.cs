/*
 * Loading screen. Start stops music, hides the wing renderers, aims the camera and shows the
 * translated loading text and a hint. When WillLoad is set, it unloads unused assets and calls
 * LoadGame two seconds later.
 */
using UnityEngine;
using System;

public class Loading : MonoBehaviour
{
	public Transform CamPos;
	public Transform CamTar;
	public TextAsset[] Hints;
	public TextMesh HintText;
	public TextMesh LoadingText;
	public GameObject leftWing;
	public GameObject rightWing;
	public bool WillLoad = true;
						
	GuiController GC;
	FrontendController FE;
	
	void Start ()
	{
		GameObject go = GameObject.FindWithTag("GuiController");
		GC = (GuiController)go.GetComponent(typeof(GuiController));
		FE = FrontendController.instance;
		FE.StopMusic();
		FE.HideLeftPanelStuff();
		
		if(WillLoad)
		{
			Resources.UnloadUnusedAssets();
			Invoke("LoadGame",2f);
		}

		FE.SetCameraPos(CamPos.position);
		FE.SetCameraTarget(CamTar.position);
		
		leftWing.renderer.enabled = false;
		rightWing.renderer.enabled = false;
		
		LoadingText.text = LanguageManager.instance.GetTranslatedString("MenuTexts","loading").ToUpper();

		// Integer Random.Range excludes its maximum, so the hint key is 0 to 6.
		HintText.text = LanguageManager.instance.GetTranslatedString("Hints",UnityEngine.Random.Range(0,7).ToString()).ToUpper();
	}
	
	void LoadGame ()
	{
		FE.LoadGame();
	}
	
	void Stop ()
	{
		
	}
	
	private void Update()
	{
		
	}
}
