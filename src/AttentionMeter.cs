/*
 * Runs the attention bar for juggle battle. Attention starts at 100 and drains once per second of
 * song time while the song plays and the GUI is shown; the player loses when it reaches 0. Start
 * clones the hidden "fill" and "empty" child sprites into ten slots each, and UpdateBar shows one
 * filled or empty sprite per slot for each 10 points. Below 40 the filled bars blink through an
 * iTween fade loop in which FlashOut and FlashIn call each other on completion until flashing is
 * cleared. Other modes turn the object off in Start.
 */
using System.Collections;
using UnityEngine;


public class AttentionMeter : MonoBehaviour
{
	public float attention = 100f;
	
	private GameManager gameManager;
	
	private BeatManager beatManager;

	private GUIScript guiScript;

	private float startTime;

	private float lastDecrease;

	/// <summary>
	/// Points lost per second of song time; Reset sets it to 2.
	/// </summary>
	private float decreaseRate = 4f;

	/// <summary>
	/// Slot i holds a filled clone, and emptyBar[i] holds an empty clone at the same position;
	/// UpdateBar shows exactly one of each pair.
	/// </summary>
	public PackedSprite[] bar = new PackedSprite[10];

	public PackedSprite[] emptyBar = new PackedSprite[10];

	private PackedSprite empty;

	private PackedSprite filled;

	private bool flashing;
	
	private void Start()
	{
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		if (this.gameManager.gameMode != EGAMEMODES.E_G_JUGGLE_BATTLE)
		{
			this.gameObject.SetActiveRecursively(false);
		} else {


			this.beatManager = GameObject.Find("BeatManager").GetComponent<BeatManager>();
			this.guiScript = GameObject.Find("GUI").GetComponent<GUIScript>();


			empty = transform.FindChild("empty").GetComponent<PackedSprite>();
			filled = transform.FindChild("fill").GetComponent<PackedSprite>();

			empty.Hide(true);
			filled.Hide(true);

			// The first drain is timed from the first beat at least 2 seconds past the current
			// song time. BeatManager builds its map in Awake, so this lookup has data by Start.
			startTime = beatManager.FindBeat(2).getTime();

			this.lastDecrease = this.startTime;

			float incrementor = 0;
			for (int i = 0; i < 10; i++)
			{
				bar[i] = (PackedSprite)Instantiate(filled);
				bar[i].transform.parent = this.transform;
				bar[i].transform.localPosition = new Vector3(incrementor, 0f, 0f);
				bar[i].Hide(false);


				emptyBar[i] = (PackedSprite)Instantiate(empty);
				emptyBar[i].transform.parent = this.transform;
				emptyBar[i].transform.localPosition = new Vector3(incrementor, 0f, 0f);
				// Slots sit .18 apart along local x, so slot 9 lands at 1.62.
				incrementor += .18f;
				emptyBar[i].Hide(true);
			}
		}
	}
	
	private void Update()
	{
		if (this.beatManager.isPlaying() && !guiScript.IsHidden())
		{
			// This uses song time rather than frame time, so the drain stops while the song is
			// paused. For example, a tick at 3.02 makes the next one fire on the first frame at or
			// after 4.02.
			if ((this.beatManager.song.time - this.lastDecrease) >= 1)
			{
				this.lastDecrease = this.beatManager.song.time;
				attention -= decreaseRate;
				attention = Mathf.Clamp(attention, 0f, 100f);
				UpdateBar(attention);
				
				// After the clamp, landing on exactly 0 is what triggers the loss.
				if (attention == 0)
				{
					gameManager.Lose();
				}
				
				if (attention < 40f)
				{
					StartFlashing(true);
				}else if (flashing)
				{
					StartFlashing(false);
				}
			}

		}
	}
	
	private void UpdateBar(float attention)
	{
		// The cast binds before the division. For example, 56 gives 5 and then lastFilled 4, so
		// slots 0..4 are filled and 5..9 are empty; 100 fills all ten, and anything under 10
		// empties them all.
		int lastFilled = (int)attention / 10;
		lastFilled--;
		
		// Every pair is reset to filled first, so the second loop only has to empty the slots
		// above lastFilled.
		for (int i = 9; i >= 0 ; i--)
		{
			emptyBar[i].Hide(true);
			bar[i].Hide(false);
		}
		
		for (int i = 9; i > lastFilled; i--)
		{
			emptyBar[i].Hide(false);
			bar[i].Hide(true);
		}
	}
	
	public void AddAttention(int amount)
	{
		// There is no clamp here. A total above 100 still fills all ten slots, and Update's clamp
		// trims it on the next tick.
		attention += amount;
		UpdateBar(attention);
	}
	
	public void Reset()
	{
		attention = 100f;
		UpdateBar(attention);
		decreaseRate = 2;
		// Zero makes the next drain come on the first frame where song time is at or past 1
		// second.
		lastDecrease = 0;
		// FlashIn fades the visible bars back to full alpha. Because flashing is cleared right
		// after, its completion call to FlashOut does nothing.
		FlashIn();
		flashing = false;
	}

	private void FlashOut()
	{
		if (flashing)
		{
			for (int i = 0; i < bar.Length; i++)
			{
				if (!bar[i].IsHidden ())
				{
					Hashtable hashtable = new Hashtable();
					// The alpha is forced to 1 on this renderer's own material copy before the
					// fade to 0 over .35 s; when the fade completes, FlashIn runs on this object.
					Color color = bar[i].gameObject.renderer.sharedMaterial.GetColor ("_Color");
					color.a = 1f;
					
					bar [i].gameObject.renderer.material.SetColor ("_Color", color);
					
					hashtable.Add("alpha",0);
					hashtable.Add("time", .35f);
					hashtable.Add("oncomplete", "FlashIn");
					hashtable.Add("oncompletetarget", this.gameObject);
					iTween.FadeTo (bar [i].gameObject, hashtable);
				}
			}
		}
	}
	
	/// <summary>
	/// Mirror of FlashOut: it forces alpha to 0, fades to 1 and then hands back to FlashOut, which
	/// continues the loop only while flashing is set.
	/// </summary>
	public void FlashIn()
	{
		for (int i = 0; i < bar.Length; i++)
		{
			if (!bar[i].IsHidden ())
			{
				Hashtable hashtable = new Hashtable();
				Color color = bar [i].gameObject.renderer.sharedMaterial.GetColor ("_Color");
				color.a = 0f;
				
				bar[i].gameObject.renderer.material.SetColor ("_Color", color);
				
				hashtable.Add("alpha",1);
				hashtable.Add("time", .35f);
				hashtable.Add("oncomplete", "FlashOut");
				hashtable.Add("oncompletetarget", this.gameObject);
				iTween.FadeTo (bar[i].gameObject, hashtable);
			}
		}
	}
	
	public void StartFlashing(bool val)
	{
		this.flashing = val;
		// Passing false still calls FlashOut, which then does nothing, so the blinking ends after
		// the current fade.
		FlashOut();
	}
}
