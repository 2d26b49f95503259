/*
 * Owns song playback and the beat map for the current song and difficulty. Init runs from Awake,
 * so the map exists before other components' Start; it parses the map into a Hashtable keyed
 * 0..n-1 and loads the audio clip. Update moves currentIndex forward as song time passes each
 * beat, swells the volume around beats and writes the remaining time into the TimeLeft text.
 * NextBeatForKey and FindBeat scan forward from currentIndex. Reset clears the map, re-runs Init
 * and starts Play, which idles the ball animations, waits one second, then starts them and the
 * song.
 */
using System;
using UnityEngine;
using System.Collections;

public class BeatManager : MonoBehaviour
{
	private string beatMapString;

	private Hashtable beatMap = new Hashtable();
	
	private GameManager gameManager;
	
	public AudioSource song;

	/// <summary>
	/// Index of the next beat not yet passed; it only grows until Reset sets it back to 0.
	/// </summary>
	private int currentIndex;

	private BeatObject nextBeat;
	
	private AnimManager animManager;
	
	private SongManager songManager;

	string pathPrefix = "Songs/";

	private BeatObject previousBeat;

	private TextMesh timeLeft;

	public Font fontHighRes;

	public Font fontLowRes;

	private Song currentSong;

	private bool showTimeLeft;

	/// <summary>
	/// Last beat of the map; the time left is counted to this beat, not to the end of the clip.
	/// </summary>
	private BeatObject endBeat;

	private float timeHolded;

	private BeatObject prevLBeat;

	private BeatObject prevRightBeat;
	
	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		this.songManager = GameObject.Find("SongManager").GetComponent<SongManager>();
		this.songManager.Init();

		this.currentSong = this.songManager.GetSongByTitle(Interface.GetSongTitle());

		// Map format is "time,key;time,key;..."; the mapper ends every entry with ';', and the
		// empty entry after it is dropped by the split.
		this.beatMapString = this.currentSong.GetMapByDifficulty(this.gameManager.difficultyLevel).GetMap();

		if (this.song.audio.clip.name != this.currentSong.GetTitle())
		{
			// The clip is reloaded from Resources under "Songs/" plus the title only when the
			// assigned clip's name differs from the song title.
			this.song.audio.clip = (AudioClip)Resources.Load(this.pathPrefix + this.currentSong.GetTitle(), typeof(AudioClip));
		}

		this.song.audio.time = 0;
		
		string[] beats = this.beatMapString.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
		string[] splitBeat;
		int i = 0;
		foreach (string beat in beats)
		{
			splitBeat = beat.Split(',');
			// Field 0 is the time and field 1 the key; for example, "12.5,3" becomes a beat at
			// 12.5 s on key 3.
			this.beatMap.Add(i, new BeatObject(float.Parse(splitBeat[0]), int.Parse(splitBeat[1])) );
			i++;
		}

		// nextBeat starts at currentIndex, which Reset sets to 0 before calling Init.
		this.nextBeat = (BeatObject)this.beatMap[currentIndex];
		this.endBeat = (BeatObject)this.beatMap[this.beatMap.Count - 1];
	}
	
	public void ShowTimeLeft(bool val)
	{
		this.showTimeLeft = val;
	}
	
	private void Start()
	{
		this.animManager = this.gameManager.currentPlayer.GetComponent<AnimManager>();
		
		this.timeLeft = GameObject.Find("TimeLeft").GetComponent<TextMesh>();

		if (this.gameManager.gameMode != EGAMEMODES.E_G_TUTORIAL) { ShowTimeLeft(true); }

	}
	
	public void Reset()
	{
		this.currentIndex = 0;
		this.song.time = 0f;
		this.song.Stop();

		// Init adds keys 0..n-1 with Hashtable.Add, which throws on a duplicate key, so the old
		// entries must be removed first.
		this.beatMap.Clear();

		Init();

		this.PlayDelayed();
	}
	
	public void PlayDelayed()
	{
		base.StartCoroutine("Play");
	}
	
	private IEnumerator Play()
	{
		this.animManager.BallIdle();

		if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
		{
			CharacterManager cm = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
			
			// In freestyle battle the opponent's AnimManager is reached through the first child of
			// its character prefab; the same field is reused for each character in turn.
			this.animManager = cm.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).GetComponent<AnimManager>();

			this.animManager.BallIdle();
		}

		yield return new WaitForSeconds(1f);

		this.animManager = this.gameManager.currentPlayer.GetComponent<AnimManager>();

		this.animManager.Play();

		if (this.gameManager.gameMode == EGAMEMODES.E_G_FREESTYLE_BATTLE)
		{
			CharacterManager cm = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
			
			this.animManager = cm.GetCharacterByName(gameManager.opponentName).playerPrefab.transform.GetChild(0).GetComponent<AnimManager>();
			
			this.animManager.Play();
		}

		// The state is set to playing only after the one-second wait, and that state also lets
		// ball physics run.
		gameManager.currentState = ESTATE.E_S_PLAYING;
		this.song.volume = 0.5f;
		this.song.Play();
	}

	public BeatObject NextBeatForKey(int key)
	{
		for (int i = currentIndex; i < this.beatMap.Count; i++) {

			BeatObject beat = (BeatObject)this.beatMap[i];
			// Beats less than half a second ahead are skipped, so any beat returned is at least .5
			// s away; the method returns null when none remain.
			if (beat.getKey() == key && beat.getTime() - this.song.time > .5f) { 
				return beat;
			}
				
		}

		return null;
	}
	
	public float GetTimeLeft()
	{
		return this.endBeat.getTime() - this.song.time;
	}
	
	private void Update()
	{
		if ( this.nextBeat != null ) {

			// From .1 s before a beat the volume rises to .6. Once that beat is more than .1 s
			// behind and the next beat is not yet within .1 s, it drops back to .5, giving a swell
			// of about .2 s per beat.
			if ( timeToBeat(this.nextBeat) < .1f ) 
			{
				this.previousBeat = this.nextBeat;
				this.song.volume = .6f;
			} else 
			{
				if ( this.previousBeat != null && timeToBeat(this.previousBeat) < -.1f)
				{
					this.song.volume = .5f;
				}
			}

			if (this.song.time >= this.nextBeat.getTime() ) {
				this.currentIndex++;
				// Past the last key the Hashtable indexer returns null, which stops this block.
				this.nextBeat = (BeatObject)this.beatMap[this.currentIndex];
			}
		}

		if (isPlaying()) {

			PackedSprite timeBG = GameObject.Find("TimeBG").GetComponent<PackedSprite>();
			timeBG.Hide(false);

			if (this.gameManager.gameMode == EGAMEMODES.E_G_TIME_ATTACK || this.showTimeLeft) {

				int min;
				int sec;

				if (this.song.time >= this.endBeat.getTime()) 
				{
					min = 0;
					sec = 0;

				}else {

					// The cast covers the whole difference before dividing. For example, 75.4 s
					// left gives 75, so 1 minute and 15 seconds, shown as 1:15; 65 s shows as
					// 1:05.
					min = (int)(this.endBeat.getTime() - this.song.time) / 60;
					sec = (int)(this.endBeat.getTime() - this.song.time) % 60;
				}

				string zero = string.Empty;

				if (sec < 10)
					zero = "0";

				this.timeLeft.text = min + ":" + zero + sec;
			}else {

				timeBG.Hide(true);
			}

			if (this.gameManager.gameMode == EGAMEMODES.E_G_TUTORIAL && !this.showTimeLeft)
			{
				timeBG.Hide(true);
				this.timeLeft.text = string.Empty;
			}
		}
	}

	public void WalkthroughShowTimer(bool val) 
	{
		PackedSprite timeBG = GameObject.Find("TimeBG").GetComponent<PackedSprite>();
		timeBG.Hide(!val);
		
		int min;
		int sec;
		
		// Shows a fixed 1:00 until the end beat has passed, then 0:00; hiding the timer blanks the
		// text.
		if (this.song.time >= this.endBeat.getTime()) 
		{
			min = 0;
			sec = 0;
			
		}else {
			min = 1;
			sec = 0;
		}
		
		string zero = string.Empty;

		if (sec < 10)
			zero = "0";
		
		this.timeLeft.text = min + ":" + zero + sec;

		if (!val)
			this.timeLeft.text = string.Empty;
	}
	
	public bool isPlaying()
	{
		return this.song.isPlaying;
	}

	public float timeToBeat(BeatObject b)
	{
		return b.getTime() - this.song.time;
	}

	public BeatObject FindBeat(float minTimeFromCurrent)
	{
		for (int i = currentIndex; i < this.beatMap.Count; i++) {

			BeatObject beat = (BeatObject)this.beatMap[i];
			// Returns the first beat at least minTimeFromCurrent seconds ahead, or null when none
			// remain.
			if (beat.getTime() - this.song.time >= minTimeFromCurrent) { 

				return beat;
			}	
		}
		return null;
	}
}
