/*
 * Shows a panel that previews the next level. Start caches the child sprites and text meshes,
 * fills the fixed labels from the language manager and hides the panel. Show fills in the scene
 * name, song title and song duration, reveals the panel, picks the game mode animation and slides
 * the panel in from the right. Start must run before Show or Hide, since both use the cached
 * children.
 */
using UnityEngine;
using System.Collections;

public class NextLevelInfo : MonoBehaviour {

    private PackedSprite background;
    private PackedSprite gameModes;
    private TextMesh levelName, songTitle, durationL;
	
    /// <summary>
    /// Position at Start, used as the rest point each slide-in ends at.
    /// </summary>
    private Vector3 centerPos;

    private LevelManager levelManager;

    //texts
    private TextMesh levelText, songText, durationText;
    
	
	// Use this for initialization
	void Start () {
        centerPos = transform.position;
		
		background = transform.FindChild("background").gameObject.GetComponent<PackedSprite>();
        gameModes = transform.FindChild("gameModes").gameObject.GetComponent<PackedSprite>();
        levelName = transform.FindChild("texts").FindChild("levelName").gameObject.GetComponent<TextMesh>();
        songTitle = transform.FindChild("texts").FindChild("songTitle").gameObject.GetComponent<TextMesh>();
        durationL = transform.FindChild("texts").FindChild("durationL").gameObject.GetComponent<TextMesh>();


        songText = transform.FindChild("texts").FindChild("songText").gameObject.GetComponent<TextMesh>();
        durationText = transform.FindChild("texts").FindChild("durationText").gameObject.GetComponent<TextMesh>();
        levelText = transform.FindChild("texts").FindChild("levelText").gameObject.GetComponent<TextMesh>();
        
        songText.text = LanguageManager.instance.GetTranslatedString("MenuTexts", "music").ToUpper();
        durationText.text = LanguageManager.instance.GetTranslatedString("MenuTexts", "duration").ToUpper() + ":";
        levelText.text = LanguageManager.instance.GetTranslatedString("GameTexts", "nextlevel").ToUpper();

		levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		Hide();
	}
	
    public void Hide()
    {
        background.Hide(true);
        gameModes.Hide(true);
        // The text meshes have no Hide call, so the whole texts child is switched off instead.
        transform.FindChild("texts").gameObject.SetActiveRecursively(false);

    }

    public void Show(Level nextLevel)
    {
        levelName.text = nextLevel.GetSceneString();
        songTitle.text = nextLevel.GetSong().GetTitle();
        float songDurationSeconds = nextLevel.GetSong().GetDuration();
        // For 125 seconds, min is 2 and the remainder is 5, giving 02:05; the seconds are not
        // rounded, so a fractional remainder keeps its decimals.
        int min = (int)(songDurationSeconds / 60);
        string minPad = string.Empty;
        string secPad = string.Empty;
        
        // The prefixes pad minutes and seconds to two digits.
        if (min < 10)
        {
            minPad += "0";
        }
        
        songDurationSeconds %= 60;
        
        if (songDurationSeconds < 10)
        {
            secPad += "0";
        }
        durationL.text = minPad + min + ":" + secPad + songDurationSeconds;

        background.Hide(false);
        gameModes.Hide(false);
        transform.FindChild("texts").gameObject.SetActiveRecursively(true);
  		// The game mode's enum value is used directly as the sprite's animation index.
  		gameModes.DoAnim((int)nextLevel.GetGameMode());
		
		 
		var ht = new Hashtable();
		Vector3 CurrentPosition = centerPos;
		CurrentPosition.x += 10f;
		// The panel jumps 10 units to the right and iTween moves it back to centerPos over half a
		// second, ignoring Time.timeScale, so it still moves while the game is paused.
		transform.position = CurrentPosition;
		ht.Add("ignoretimescale", true);
        ht.Add ( "position", centerPos );
        ht.Add ( "time", 0.5f );
        ht.Add ( "easetype", iTween.EaseType.linear );
        iTween.MoveTo ( gameObject, ht );

		        
    }
	// Update is called once per frame
	void Update () {
		
	}
}
