/*
 * Fills a level-select panel from the level whose number is LevelNumber: scene name and image,
 * game-mode icon, rank letter, score, description and a lock overlay. Every label is upper-cased
 * once filled in. Stop broadcasts FadeOffText to this object and its children, then destroys the
 * object two seconds later.
 */
using UnityEngine;
using System.Collections;

public class SelectLevelFader : MonoBehaviour
{
	public PackedSprite Image;
	public PackedSprite Back;
	public PackedSprite Lock;
	public PackedSprite GameTypeIcon;
	public TextMesh Text;
	public TextMesh BallText;
	public TextMesh ScoreText;
	public TextMesh RankText;
	public int	LevelNumber=1;
	public float XRatio;
	
	FrontendController FE;
	Level MyLevel;
	PackedSprite dotsUp;
	
	string rank;
	string score;
	
	void Start () 
	{	
		FE = FrontendController.instance;	
		// Screen width relative to 480 pixels; a 960-pixel-wide screen gives 2.
		XRatio = Screen.width / 480f;
		
		rank  = LanguageManager.instance.GetTranslatedString("MenuTexts","rank").ToUpper();
		score = LanguageManager.instance.GetTranslatedString("MenuTexts","score").ToUpper();
		MyLevel = FE.LevelMgr.GetLevelByNumber(LevelNumber);
		
		Text.text = MyLevel.GetSceneString();	
		Image.DoAnim((int)MyLevel.GetScene());		
		GameTypeIcon.DoAnim((int)MyLevel.GetGameMode());
		
		if (MyLevel.GetRank() >= 0)
		{			
			// Ranks 0 to 4 map to D through S; a rank above 4 leaves RankText as it was.
			switch ( MyLevel.GetRank())
			{
			case 0: RankText.text = (rank +" D");break;
			case 1: RankText.text = (rank+" C");break;
			case 2: RankText.text = (rank+" B");break;
			case 3: RankText.text = (rank+" A");break;
			case 4: RankText.text = (rank+ " S");break;
			}	
		}
		else
		{
			RankText.text = (rank + " N/A");
		}
		
		// Get Score
		if (MyLevel.GetScore() >= 0)
		{
			ScoreText.text = (score + " "+ MyLevel.GetScore()).ToUpper();	
		}
		else
		{
			ScoreText.text = (score + " N/A");	
		}
		
		BallText.text = MyLevel.GetDescription();
		
		// A locked level shows the lock, darkens the image to 20% brightness and hides the mode
		// icon.
		if (MyLevel.Islocked() == true)
		{
			Lock.Hide(false);
			Image.SetColor(new Color(.2f,.2f,.2f,1));
			GameTypeIcon.Hide(true);
		}
		else
		{
			Lock.Hide(true);
		}
		
		Text.text = Text.text.ToUpper();
		
		RankText.text = RankText.text.ToUpper();
		ScoreText.text = ScoreText.text.ToUpper();
		BallText.text = BallText.text.ToUpper();
		
		dotsUp = GameObject.Find("DotsUp").GetComponent<PackedSprite>();
		dotsUp.renderer.enabled = false;
	}
	
	void Stop()
	{
		gameObject.BroadcastMessage ("FadeOffText");	
		StartCoroutine("WaitAndFade");
	}
	
	IEnumerator WaitAndFade()
	{
		// The two-second wait gives the broadcast fade time to play before the object is removed.
		yield return new WaitForSeconds (2);
		Destroy(gameObject);		
	}
	
	
	void Update () {
	
	}
}
