/*
 * Runs one tappable lane of a rhythm game. It tracks the next beat for its key from BeatManager,
 * drops a slider onto the button in step with that beat, grades taps and reports misses. Play or
 * ShowButton picks a beat and calls SlideUp, which chains through tween callbacks to
 * SlideTowardsButton and then CompletedSlide; CompletedSlide marks the beat displayed. Update
 * moves on once a beat is 0.05 s overdue and starts WaitTapDelay, which reports a miss if no tap
 * clicked the beat. In taunt mode, taps go to TauntManager instead.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Signature of the OnNextBeatChanged handlers, which receive the beat just assigned, possibly
/// null.
/// </summary>
public delegate void TapButtonDelegate(BeatObject o);

public class TapButton : MonoBehaviour 
{		
	BeatManager beatManager;
	private BeatObject _nextBeat;
	private BeatObject playBeat;
	private BeatObject tapBeat;
	
	GUIScript guiScript;
	GameObject slider;
	PackedSprite sprite;
	PackedSprite sliderSprite;
	GameManager gameManager;
	ComboManager comboManager;
	ScoreManager scoreManager;
	PackedSprite tapSprite;
	
	public float minInterval;
	int key;
	bool hideButton;
	TauntManager tauntManager;
	
	public GameObject comboCounter;
	
	static float delay = 0f;
	PackedSprite glow;
	
	#region Events
	
	public event TapButtonDelegate OnNextBeatChanged;
	/// <summary>
	/// Every assignment, null included, raises OnNextBeatChanged; the private setter means only
	/// this class changes the beat.
	/// </summary>
	public BeatObject nextBeat
	{
		get{ return _nextBeat; }
		private set
		{
			_nextBeat = value;
			FireNextBeatChanged(_nextBeat);
		}
	}
	 
	void FireNextBeatChanged(BeatObject o)
	{
		if(OnNextBeatChanged != null)
		{
			OnNextBeatChanged(o);
		}
	}
	
	#endregion

	void  Awake()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		// The GameObject's name must be an integer, or int.Parse throws. Key 2 maps to
		// EDIRECTION.E_D_LEFT for combos and ETRICKTYPE.E_TT_RIGHTSIDE for the last-tapped side;
		// any other key maps to the opposite values.
		key = int.Parse(gameObject.name);

		beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
		guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();
		comboManager = GameObject.Find("ComboManager").GetComponent<ComboManager>();
		tauntManager = GameObject.Find("TauntManager").GetComponent<TauntManager>();
		scoreManager = GameObject.Find("ScoreManager").GetComponent<ScoreManager>();
		
		sprite = gameObject.GetComponent<PackedSprite>();
		slider = transform.FindChild("ASlider").gameObject;
		tapSprite = transform.FindChild("TapImage").gameObject.GetComponent<PackedSprite>();
		sliderSprite = slider.GetComponent<PackedSprite>();
		glow = transform.FindChild("Glow").gameObject.GetComponent<PackedSprite>();
	}
	
	/// <summary>
	/// Unless force is set, the slider only switches to an effect whose enum value is at or above
	/// CurAnimIndex: while index 2 plays, effect 1 is ignored and effect 3 is shown. The animation
	/// is looked up by the effect's integer value as a string.
	/// </summary>
	public void SwitchSliderImage(ESLIDEREFFECTS effect, bool force)
	{
		if(!force && effect<(ESLIDEREFFECTS)sliderSprite.CurAnimIndex) return;
		
		sliderSprite.DoAnim(((int)effect).ToString());
	}
	
	void Start()
	{
		// The slider spins a full turn every 2 seconds, looping, independently of its vertical
		// slides.
		var hash = new Hashtable();
		hash.Add("z", 360);
		hash.Add("time", 2);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("looptype", iTween.LoopType.loop);
		iTween.RotateBy(slider, hash);
		
		sliderSprite.DoAnim(0);
	}
	
	/// <summary>
	/// Both fields are filled by separate NextBeatForKey calls before the first slide; playBeat is
	/// only set later, in SlideTowardsButton.
	/// </summary>
	public void Play()
	{
		nextBeat = beatManager.NextBeatForKey(key);
		tapBeat = beatManager.NextBeatForKey(key);
		
		SlideUp();
	}
	
	public void HideButton()
	{
		hideButton = true;
		sprite.Hide(true);
		sliderSprite.Hide(true);
		glow.Hide(true);

		foreach(Transform child in transform)
		{
			// TapImage and Glow are skipped here; every other child must carry a PackedSprite, or
			// GetComponent returns null and the Hide call throws.
			if(child.gameObject.name!="TapImage" && child.gameObject.name!="Glow")
			{
				var spr = child.gameObject.GetComponent<PackedSprite>();
				spr.Hide(true);
			}
		}
	}
	
	public bool IsHidden()
	{
		return hideButton;
	}	
	
	/// <summary>
	/// The glow's material gets the color with its final alpha at once, then a 0.1 s FadeTo runs
	/// toward that same alpha. The overload without a color keeps the current material color and
	/// only fades.
	/// </summary>
	public void ShowGlow(bool val, Color color)
	{
		var finalColor = color;
		float finalAlpha = 0;
		
		if(val) finalAlpha = 1;
		
		finalColor.a = finalAlpha;

		glow.gameObject.renderer.material.SetColor("_Color", finalColor);
	
		glow.Hide(false);
		
		var hash = new Hashtable();
		hash.Add("alpha", finalAlpha);
		hash.Add("time", 0.1f);
		iTween.FadeTo(glow.gameObject, hash);		
	}
	public void ShowGlow(bool val)
	{
		float finalAlpha = 0;
		if(val) finalAlpha = 1;

		glow.Hide(false);
		
		var hash = new Hashtable();
		hash.Add("alpha", finalAlpha);
		hash.Add("time", 0.1f);
		iTween.FadeTo(glow.gameObject, hash);		
	}
	
	public void GlowColor(Color c)
	{
		glow.gameObject.renderer.material.SetColor("_Color", c);
	}
	
	public void ShowButton()
	{
		hideButton = false;
		sprite.Hide(false);
		
		foreach(Transform child in transform)
		{
			if(child.gameObject.name!="TapImage" && child.gameObject.name!="Glow")
			{
				var spr = child.gameObject.GetComponent<PackedSprite>();
				spr.Hide(false);
			}
		}
		
		// Outside taunt mode the button resumes with a beat found by FindBeat using twice
		// minInterval, and restarts the slider; in taunt mode the slider stays hidden.
		if(!tauntManager.InTauntMode())
		{
			nextBeat = beatManager.FindBeat(minInterval * 2);
			SlideUp();
		}
		else
		{
			sliderSprite.Hide(true);
		}
	}
	
	void CompletedSlide(BeatObject b)
	{
		// A beat is only marked displayed if its slide finished while the button was visible, and
		// Update starts a miss check only for displayed beats.
		if(!hideButton) { b.setDisplayed(true); }
	}
	
	void SlideUp()
	{	
		var ss = slider.GetComponent<PackedSprite>();
		ss.Hide(false);
		
		var hash = new Hashtable();
		var newPos = slider.transform.position;
		newPos.y = transform.position.y;
		
		if(nextBeat!=null)
		{
			// The slider is lifted above the button in proportion to the time left: a beat 1.5 s
			// away puts it at y = 3, reached in 0.1 s, after which the callback starts the fall.
			newPos.y = beatManager.timeToBeat(nextBeat) * 2;
					
			hash.Add("position", newPos);
			hash.Add("time", 0.1f);
			hash.Add("oncomplete", "SlideTowardsButton");
			hash.Add("oncompletetarget", gameObject);
			hash.Add("easetype", iTween.EaseType.easeOutBack);

			iTween.MoveTo(slider, hash);
		}
		else
		{
			ss.Hide(true);
		}
	}
	
	void SlideTowardsButton()
	{	
		if(nextBeat!=null)
		{				
			var hash = new Hashtable();
			var newPos = transform.position;
			// The slider falls to y = 0.27 over the beat's remaining time minus 0.02 s, e.g. 1.48
			// s for a beat 1.5 s away, with easeInBack. tapBeat and playBeat switch to this beat
			// now, so taps made during the fall are graded against it.
			newPos.y = 0.27f;
			
			tapBeat = nextBeat;
			playBeat = nextBeat;
			
			hash.Add("position", newPos);
			hash.Add("time", beatManager.timeToBeat(nextBeat) - 0.02f);
			hash.Add("easetype", iTween.EaseType.easeInBack);
			hash.Add("oncomplete", "CompletedSlide");
			hash.Add("oncompletetarget", gameObject);
			hash.Add("oncompleteparams", nextBeat);

			iTween.MoveTo(slider, hash);
		}
		else
		{
			Destroy(slider);
		}
	}
	
	/// <summary>
	/// Counts scaled frame time until LatencyManager.latency seconds pass or the game pauses. If
	/// the game is paused at that point, playBeat is cleared instead of advanced.
	/// </summary>
	IEnumerator ChangePlayBeatAfterLatency()
	{
		float waitingTime = 0f;
		while(waitingTime < LatencyManager.latency && !gameManager.IsPauzed()) 
		{
	    	waitingTime += Time.deltaTime * Time.timeScale;
	        yield return new WaitForSeconds(Time.deltaTime);
	    }
		
		if(!gameManager.IsPauzed())
			playBeat = nextBeat;
		else
			playBeat = null;
	}
	
	// Update is called once per frame
	void Update() 
	{
		if(!tauntManager.InTauntMode())
		{
			if(!hideButton)	sprite.Hide(false);
			
			// A beat is left behind once it is 0.05 s overdue (timeToBeat at or below -0.05).
			if(beatManager.isPlaying() && nextBeat!=null && beatManager.timeToBeat(nextBeat) <= -0.05f)
			{
				if(nextBeat.isDisplayed())
				{					
					// Started by name with the beat as its argument, so that beat's miss check
					// runs on its own while the button moves on. Beats never marked displayed get
					// no miss check.
					StartCoroutine("WaitTapDelay", nextBeat);
				}	
				nextBeat = beatManager.NextBeatForKey(key);
				if(!hideButton && nextBeat != null)
				{
					SlideUp();
				}
			}
		}
	}
	
	/// <summary>
	/// E_D_LEFT places the counter at x = 2.461765; any other side places it at x = -2.47096.
	/// </summary>
	void ShowComboCount(EDIRECTION side)
	{
		Vector3 pos;
		pos.y = 2.258793f;
		pos.z = 20f;
		
		var xValue = 2.461765f;
		if(side != EDIRECTION.E_D_LEFT) xValue = -2.47096f;
		
		pos.x = xValue;
		
		var success = scoreManager.GetConsecutiveSuccesses();
		
		// Nothing spawns for a zero streak. Otherwise a copy of comboCounter shows the streak,
		// rises 2 units over 0.5 s, and DestroyObject removes it on completion.
		if(success > 0)
		{
			var go = (GameObject)Instantiate(comboCounter);
			go.transform.position = pos;
			go.GetComponent<TextMesh>().text = success.ToString();
			
			var hash = new Hashtable();
			pos.y = pos.y + 2.0f;
			hash.Add("position", pos);
			hash.Add("time", 0.5f);
			hash.Add("oncomplete", "DestroyObject");
			hash.Add("oncompletetarget", gameObject);
			hash.Add("oncompleteparams", go);
			hash.Add("easetype", iTween.EaseType.easeInExpo);

			iTween.MoveTo(go, hash);
		}
	}
	
	void DestroyObject(GameObject g)
	{
		Destroy(g);
	}
	
	public void Tap()
	{		
		// Taps only count while the state is E_S_PLAYING and the button is visible.
		if(gameManager.currentState == ESTATE.E_S_PLAYING && !hideButton)
		{
			if(!tauntManager.InTauntMode())
			{
				tapSprite.Hide(false);
	
				// A beat already clicked is not graded again, nor a key with no beat yet, but the tap
				// still flashes.
				if(tapBeat != null && !tapBeat.isClicked())
				{
					// Grading windows on timeToBeat, where positive means the beat is still ahead:
					// above 0.2 s is early and below -0.2 s is late, both clearing the combo;
					// within ±0.1 s is perfect; within ±0.2 s is good. Example: 0.15 gives good,
					// 0.25 gives early. Perfect and good each add a tap to the combo.
					var timeToBeat = beatManager.timeToBeat(tapBeat);
					
					if(timeToBeat>0.2f)
					{
						guiScript.SetResult(ERESULT.E_R_EARLY);
						comboManager.Clear();
					}
					if(timeToBeat<-0.2f)
					{
						guiScript.SetResult(ERESULT.E_R_LATE);
						comboManager.Clear();
					}
					if(timeToBeat<=0.1f && timeToBeat>=-0.1f)
					{
						guiScript.SetResult(ERESULT.E_R_PERFECT);
						
						if(key==2) comboManager.AddTap(EDIRECTION.E_D_LEFT);
						else comboManager.AddTap(EDIRECTION.E_D_RIGHT);
					}
					else if(timeToBeat<=0.2f && timeToBeat>=-0.2f)
					{
						guiScript.SetResult(ERESULT.E_R_GOOD);
						
						if(key==2) comboManager.AddTap(EDIRECTION.E_D_LEFT);
						else comboManager.AddTap(EDIRECTION.E_D_RIGHT);
					}
				}
				
				// The tap image flashes: its alpha is zeroed and faded back to 1 over 0.1 s, and
				// BackToNormal hides it 0.35 s after the tap.
				var colorO = tapSprite.gameObject.renderer.sharedMaterial.GetColor("_Color");
				colorO.a = 0;
				tapSprite.gameObject.renderer.material.SetColor("_Color", colorO);
				
				var hash = new Hashtable();
				hash.Add("alpha", 1);
				hash.Add("time", 0.1f);
				iTween.FadeTo(tapSprite.gameObject, hash);
				StartCoroutine("BackToNormal");	

				// Even an early or late tap consumes the beat, so WaitTapDelay will not also
				// report it as missed. A key with no beats has no tapBeat.
				if(tapBeat != null)
					tapBeat.setClicked();
				// playBeat is set once the first slide starts falling.
				if(playBeat != null)
					playBeat.setClicked();
				
				if(key==2) guiScript.SetLastTapped(ETRICKTYPE.E_TT_RIGHTSIDE);
				else guiScript.SetLastTapped(ETRICKTYPE.E_TT_LEFTSIDE);
			}
			else
			{
				// In taunt mode the same flash plays, but the tap goes to tauntManager and no beat
				// is graded or marked.
				var colorO = tapSprite.gameObject.renderer.sharedMaterial.GetColor("_Color");
				colorO.a = 0;
				tapSprite.gameObject.renderer.material.SetColor("_Color", colorO);
				
				var hash = new Hashtable();
				hash.Add("alpha", 1);
				hash.Add("time", 0.1f);
				iTween.FadeTo(tapSprite.gameObject, hash);
				
				StartCoroutine("BackToNormal");
				tauntManager.Tap();
			}
		}
	}
	
	IEnumerator BackToNormal()
	{
		yield return new WaitForSeconds(0.35f);
		sprite.SetColor(Color.white);
		tapSprite.Hide(true);
	}
	
	/// <summary>
	/// Waits 0.4 s of scaled time after the beat was left behind. If the game is paused when the
	/// wait ends, nothing is graded and tapBeat is not advanced.
	/// </summary>
	IEnumerator WaitTapDelay(BeatObject waitBeat) 
	{
		float waitingTime = 0f;
		while(waitingTime<0.4f)
		{
	    	waitingTime += Time.deltaTime * Time.timeScale;
	        yield return new WaitForSeconds(Time.deltaTime);
	    }
		
		if(!gameManager.IsPauzed())
		{
			// A beat that was neither tapped nor already handled, on a visible button, counts as a
			// miss; setHandled stops it from being counted twice.
			if(!waitBeat.isHandled() && !waitBeat.isClicked() && !hideButton)
			{	
				comboManager.Clear();
				guiScript.SetResult(ERESULT.E_R_MISSED);
				waitBeat.setHandled();
			}
			
			// tapBeat then moves to the current nextBeat, so later taps are graded against it.
			if(nextBeat!=null)
			{
				tapBeat = nextBeat;
			}
		}
    }
}
