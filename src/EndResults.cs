/*
 * Shows the end-of-level results panel and handles leaving it. Start caches the child sprites and
 * texts, builds an ordered rank table, records the resting position and hides everything. Show
 * fills in score, streak and rank, lifts the panel and bounces it back down; when the tween ends,
 * PauzeG shows the continue button and freezes time. Tap raycasts through the GUI camera: the
 * continue button either loads the frontend or slides the panel away while LoadNextLevel's tween
 * runs, and any other hit is passed on to PauzeMenu.
 */
using System.Collections;
using UnityEngine;

public class EndResults : MonoBehaviour
{

	private PackedSprite rankingA;
	private PackedSprite rankingB;
	private PackedSprite rankingC;
	private PackedSprite rankingD;
	private PackedSprite rankingS;
	private PackedSprite continueP;
	private TextMesh rankResult;
	private TextMesh scoreResult;
	private TextMesh streakResult;
	
	private GameManager gameManager;
	private ScoreManager scoreManager;
	private LevelManager levelManager;
	private NextLevelInfo nextLevelInfo;
	private Font font;
	private Font boldFont;
	private Camera GUICam;
	/// <summary>
	/// Resting position captured in Start. Show tweens back to it, and Tap slides to 10 units left
	/// of it.
	/// </summary>
	private Vector3 centerPos;
	
	private PackedSprite grayBG;
	/// <summary>
	/// Start fills these arrays one slot per child, in child order, so each length caps how many
	/// children its container may hold.
	/// </summary>
	private PackedSprite[] arrows = new PackedSprite[3];
	private PackedSprite[] dotLines = new PackedSprite[4];
	private TextMesh[] texts = new TextMesh[3];
	private TextMesh rankText;
	private TextMesh scoreText;
	private TextMesh longestText;
	
	/// <summary>
	/// Holds every direct child of this object. Hide and Show toggle these, so objects outside this
	/// list keep their state.
	/// </summary>
	ArrayList itemsArray = new ArrayList();
	/// <summary>
	/// Ordered D, C, B, A, S so that Show can index it with (int)ERANKINGS. The enum order must
	/// match; for example, a ranking whose value is 0 selects rankingD and the "newbie" title.
	/// </summary>
	ArrayList rankings = new ArrayList();
	
	// Use this for initialization
	void Start ()
	{
		// Read before Show offsets the position, so the tween target is the layout position.
		centerPos = this.transform.position;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		nextLevelInfo = GameObject.Find("NextLevelInfo").GetComponent<NextLevelInfo>();
		GUICam = GameObject.Find("GUICamera").camera;
	
		rankText = this.transform.FindChild("texts").FindChild("rank").gameObject.GetComponent<TextMesh>();
		scoreText = this.transform.FindChild("texts").FindChild("score").gameObject.GetComponent<TextMesh>();
		longestText = this.transform.FindChild("texts").FindChild("streak").gameObject.GetComponent<TextMesh>();
		
		rankText.text = LanguageManager.instance.GetTranslatedString("MenuTexts", "rank").ToUpper();
		scoreText.text = LanguageManager.instance.GetTranslatedString("MenuTexts", "score").ToUpper();
		longestText.text = LanguageManager.instance.GetTranslatedString("GameTexts", "longest").ToUpper();
		
		rankingA = this.transform.FindChild("rankingA").gameObject.GetComponent<PackedSprite>();
		rankingB = this.transform.FindChild("rankingB").gameObject.GetComponent<PackedSprite>();
		rankingC = this.transform.FindChild("rankingC").gameObject.GetComponent<PackedSprite>();
		rankingD = this.transform.FindChild("rankingD").gameObject.GetComponent<PackedSprite>();
		rankingS = this.transform.FindChild("rankingS").gameObject.GetComponent<PackedSprite>();
		
		this.rankings.Add(new DictionaryEntry(rankingD, LanguageManager.instance.GetTranslatedString("GameTexts", "newbie")));
		this.rankings.Add(new DictionaryEntry(rankingC, LanguageManager.instance.GetTranslatedString("GameTexts", "underdog")));
		this.rankings.Add(new DictionaryEntry(rankingB, LanguageManager.instance.GetTranslatedString("GameTexts", "trickster")));
		this.rankings.Add(new DictionaryEntry(rankingA, LanguageManager.instance.GetTranslatedString("GameTexts", "freestyler")));
		this.rankings.Add(new DictionaryEntry(rankingS, LanguageManager.instance.GetTranslatedString("GameTexts", "allstar")));

		
		// Found through the parent, so it is not in itemsArray and Hide leaves it alone; PauzeG
		// unhides it.
		grayBG = this.transform.parent.FindChild("grayBG").gameObject.GetComponent<PackedSprite>();
		continueP = this.transform.FindChild("continue").gameObject.GetComponent<PackedSprite>();
	
		
		Transform textsq = this.transform.FindChild("texts");
		int i = 0;
		foreach (Transform text in textsq)
		{
			texts[i] = text.gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
			i++;
		}
		
		Transform resultTexts = this.transform.FindChild("resultTexts");
		rankResult = resultTexts.FindChild("rankText").gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		scoreResult = resultTexts.FindChild("scoreText").gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		streakResult = resultTexts.FindChild("streakText").gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		
		Transform arrowsq = this.transform.FindChild("arrows");
		Transform dotsq = this.transform.FindChild("dots");
		
		// This includes the texts, arrows and dots containers themselves.
		foreach (Transform go in this.transform)
		{
			itemsArray.Add(go.gameObject);	
		}
		
		i = 0;
		foreach (Transform arrow in arrowsq)
		{
			arrows[i] = arrow.gameObject.GetComponent(typeof(PackedSprite)) as PackedSprite;
			i++;
		}
		
		i = 0;
		foreach (Transform dots in dotsq)
		{
			dotLines[i] = dots.gameObject.GetComponent(typeof(PackedSprite)) as PackedSprite;
			i++;
		}
		
		
		
		
		// Every reference is cached first, then the panel stays hidden until Show is called.
		this.Hide();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Hide()
	{		
		foreach (GameObject go in itemsArray)
		{
			go.SetActiveRecursively(false);	
		}
	}
	
	public void Show()
	{		

		foreach (GameObject go in itemsArray)
		{
			go.SetActiveRecursively(true);	
		}

		// Appending "" turns the numeric result into text.
		scoreResult.text = scoreManager.GetScore() + "";
		streakResult.text = scoreManager.GetLongestStreak() + "";
		ERANKINGS ranking = scoreManager.GetRanking();
		// Every ranking sprite is hidden first, so exactly one is visible after the lookup below.
		foreach (DictionaryEntry entry in rankings)
		{
			PackedSprite sprite = (PackedSprite)entry.Key;
			sprite.Hide(true);	
		}
		DictionaryEntry resEntry = (DictionaryEntry)rankings[(int)ranking];
		PackedSprite resSprite = (PackedSprite)resEntry.Key;
		resSprite.Hide(false);
		rankResult.text = (string)resEntry.Value;

		
		// The panel starts 3 units above centerPos (for example y 0 becomes 3) and bounces down to
		// it.
		Vector3 pos = this.transform.position;
		pos.y += 3f;
		this.transform.position = pos;


		Hashtable args = new Hashtable();
        // This must ignore time scale because the panel stays on screen while PauzeG holds
        // timeScale at 0. The same applies to the slide in Tap.
        args.Add ("ignoretimescale", true);
		args.Add ("position", centerPos);
		args.Add ("time", 0.5f);
		args.Add ("oncomplete", "PauzeG");
		args.Add ("oncompletetarget", gameObject);
		args.Add ("easetype", iTween.EaseType.easeOutBounce);
		iTween.MoveTo(gameObject, args);
	}
	
	/// <summary>
	/// iTween calls this by name through "oncomplete", so renaming it breaks the callback.
	/// </summary>
	private void PauzeG()
	{
		// The popup is looked up twice: once to test that it exists, then again to dismiss it.
		if (GameObject.Find("InGameAchievementPopup(Clone)") != null)
		{
			GameObject.Find("InGameAchievementPopup(Clone)").GetComponent<AchievementPopup>().SwipeAway();
		}	
		
		grayBG.Hide(false);
		continueP.Hide(false);
		// Freezes gameplay while the results are shown. LoadNextLevel sets it back to 1.
		Time.timeScale = 0.0f;	
	}
	
	public void Tap(Finger f)
	{		
        Ray cameraRay = GUICam.ScreenPointToRay(f.GetTouchInfo().position);
        RaycastHit hit;
		
        if (Physics.Raycast(cameraRay, out hit))
        {
           // Only the continue sprite's collider counts as pressing continue.
           if (hit.collider.gameObject == continueP.gameObject)
		   {
				// If the selected level's number has reached the level count, there is no next
				// level, so the game returns to the frontend.
				if (Interface.selectedLevel.GetNumber() >= levelManager.GetLevelCount())
				{
					Application.LoadLevel("0Frontend_old");	
				}
				else if (Interface.isWorldTour)
				{	
					// A hidden next level loads the menu, and the slide below does not start.
					if (levelManager.GetNextLevel(Interface.selectedLevel).IsHidden())
					{
						Application.LoadLevel("0Frontend_old");
					}
					else if (Interface.selectedLevel.GetNumber() != levelManager.GetLevelCount())
					{
						 Hashtable args = new Hashtable();
						 Vector3 posx = centerPos;
						 // The target is 10 units left of the resting position. LoadNextLevel runs
						 // only when this slide completes.
						 posx.x -= 10f;
				         args.Add ("ignoretimescale", true);
				 		 args.Add ("position", posx);
						 args.Add ("time", 0.5f);
						 args.Add ("oncomplete", "LoadNextLevel");
						 args.Add ("oncompletetarget", gameObject);
						 args.Add ("easetype", iTween.EaseType.linear);
						 iTween.MoveTo(gameObject, args);
						 // The next level's info panel appears while the slide starts, not after
						 // it.
						 nextLevelInfo.Show(levelManager.GetNextLevel(Interface.selectedLevel));
					} 
					else 
					{
						Application.LoadLevel("0Frontend_old");
					}
				} 
				else 
				{
					Application.LoadLevel("0Frontend_old");	
				}
		   } 
		   else
		   {
			   // Hits on anything other than continue are handled by the pause menu.
			   PauzeMenu pauze = GameObject.Find("PauzeMenu").GetComponent<PauzeMenu>();
			   pauze.Tap(f);
		   }
        }
	}
	
	/// <summary>
	/// Runs as the slide's oncomplete callback. It takes the level numbered one above the current
	/// one, so level numbers are expected to be consecutive.
	/// </summary>
	void LoadNextLevel()
	{
		Level nextLevel = levelManager.GetLevelByNumber(Interface.selectedLevel.GetNumber() + 1);
		// The Interface globals are set before the scene loads, so the new scene can read the
		// chosen mode, character, song and location.
		Interface.selectedLevel = nextLevel;
		Interface.Mode = (int)nextLevel.GetGameMode();
		Interface.Character = (int)nextLevel.GetPlayer();
		Interface.SongTitle = nextLevel.GetSong().GetTitle();
		Interface.Location = (int)nextLevel.GetScene();
		// timeScale persists across scene loads, so without this reset the next level would start
		// frozen.
		Time.timeScale = 1f;
				
		string sceneString = string.Empty;
		// Picks the scene to load from the location index; each case maps one index to a scene
		// name.
		switch (Interface.Location)
		{
			case 0:sceneString = "Barcelona";break;
			case 1:sceneString = "Boxes";break;
			case 2:sceneString = "London Night"; break;
			case 3:sceneString = "LXs";break;
			case 4:sceneString = "LX Factory";break;
			case 5:sceneString = "Madrid";break;
			case 6:sceneString = "Montmartre";break;
			case 7:sceneString = "Paris Night";break;
			case 8:sceneString = "Santa Monica";break;
			case 9:sceneString = "San Francisco";break;
			case 10:sceneString = "Skatepark";break;
			case 11:sceneString = "Tokyo";break;
			case 12:sceneString = "Old Tokyo";break;
			case 13:sceneString = "Skatepark Tutorial";break;
			case 14:sceneString = "Rome";break;
			case 15:sceneString = "Veneza";break;
			case 16:sceneString = "Favela";break;
			case 17:sceneString = "Rio de Janeiro";break;
		}
		
		Application.LoadLevel(sceneString);
	}
}
