/*
 * Watches directional taps and, when the held taps form one of nine fixed four-tap patterns, hands
 * the matching pattern to the player's AnimManager for a special juggle. LoadCombos builds the
 * pattern table in Awake, where the GameManager is also looked up; the AnimManager is fetched from
 * the current player in Start. A match turns combos off and clears the sequence. After that each
 * tap only counts, and the fifth counted tap turns combos back on. In tutorial mode taps are
 * counted the same way but never matched.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour 
{
	TapCombo currentCombo;
	public TapCombo[] comboTricks;
	/// <summary>
	/// Counts taps made while combos are blocked or during the tutorial; it is reset to 0 only on a
	/// match.
	/// </summary>
	int tapsSinceCombo = 0;
	
	GameManager gameManager;
	AnimManager animManager;
	
	// Use this for initialization
	void Awake () 
	{
		LoadCombos();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		currentCombo = new TapCombo();
	}
	
	void Start()
	{
		// Read in Start rather than Awake, so it depends on gameManager.currentPlayer being set by
		// then.
		animManager = gameManager.currentPlayer.GetComponent<AnimManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	bool canCombo = true;
	
	public void AllowCombos(bool val)
	{
		canCombo = val;	
	}
	
	public bool CanCombo()
	{
		return canCombo;	
	}
	
	public void Clear()
	{
		currentCombo.Clear();
	}
	
	public void AddTap(EDIRECTION d)
	{
		if(CanCombo() && gameManager.gameMode != EGAMEMODES.E_G_TUTORIAL)
		{
			currentCombo.AddTap(d);
			
			// Matching is only tried once the sequence holds four or more taps, the length of
			// every stored pattern.
			if(currentCombo.combo.Length > 3)
			{
				//Check for match
				TapCombo match = FindMatch(currentCombo);
				if(match != null)
				{
					//Play special anim
					//Cancel combos
					AllowCombos(false);
					tapsSinceCombo = 0;
					animManager.TriggerSpecialJuggle(match);
					Clear();
				}
			}
		}
		else
		{
			++tapsSinceCombo;
			// Example: after a match, the fifth blocked tap reaches 5 and reopens combos; the
			// counter keeps its value until the next match.
			if(tapsSinceCombo >= 5)
			{
				canCombo = true;
			}
		}
	}
	
	public void DiscardFirst()
	{
		currentCombo.DiscardFirst();
	}
	
	void LoadCombos()
	{
		// Nine LEFT/RIGHT patterns of four taps each; FindMatch returns the first one that
		// matches, so array order decides between them.
		comboTricks = new TapCombo[9];
		
		TapCombo combo1 = new TapCombo();
		combo1.AddTap(EDIRECTION.E_D_LEFT);
		combo1.AddTap(EDIRECTION.E_D_LEFT);
		combo1.AddTap(EDIRECTION.E_D_RIGHT);
		combo1.AddTap(EDIRECTION.E_D_LEFT);
		comboTricks[0] = combo1;
		
		TapCombo combo2 = new TapCombo();
		combo2.AddTap(EDIRECTION.E_D_LEFT);
		combo2.AddTap(EDIRECTION.E_D_LEFT);
		combo2.AddTap(EDIRECTION.E_D_RIGHT);
		combo2.AddTap(EDIRECTION.E_D_RIGHT);
		comboTricks[1] = combo2;
		
		TapCombo combo3 = new TapCombo();
		combo3.AddTap(EDIRECTION.E_D_LEFT);
		combo3.AddTap(EDIRECTION.E_D_RIGHT);
		combo3.AddTap(EDIRECTION.E_D_LEFT);
		combo3.AddTap(EDIRECTION.E_D_LEFT);
		comboTricks[2] = combo3;
		
		TapCombo combo4 = new TapCombo();
		combo4.AddTap(EDIRECTION.E_D_LEFT);
		combo4.AddTap(EDIRECTION.E_D_RIGHT);
		combo4.AddTap(EDIRECTION.E_D_RIGHT);
		combo4.AddTap(EDIRECTION.E_D_LEFT);
		comboTricks[3] = combo4;
		
		TapCombo combo5 = new TapCombo();
		combo5.AddTap(EDIRECTION.E_D_LEFT);
		combo5.AddTap(EDIRECTION.E_D_RIGHT);
		combo5.AddTap(EDIRECTION.E_D_LEFT);
		combo5.AddTap(EDIRECTION.E_D_RIGHT);
		comboTricks[4] = combo5;
		
		TapCombo combo6 = new TapCombo();
		combo6.AddTap(EDIRECTION.E_D_RIGHT);
		combo6.AddTap(EDIRECTION.E_D_LEFT);
		combo6.AddTap(EDIRECTION.E_D_RIGHT);
		combo6.AddTap(EDIRECTION.E_D_LEFT);
		comboTricks[5] = combo6;
		
		TapCombo combo7 = new TapCombo();
		combo7.AddTap(EDIRECTION.E_D_RIGHT);
		combo7.AddTap(EDIRECTION.E_D_LEFT);
		combo7.AddTap(EDIRECTION.E_D_RIGHT);
		combo7.AddTap(EDIRECTION.E_D_RIGHT);
		comboTricks[6] = combo7;
		
		TapCombo combo8 = new TapCombo();
		combo8.AddTap(EDIRECTION.E_D_RIGHT);
		combo8.AddTap(EDIRECTION.E_D_RIGHT);
		combo8.AddTap(EDIRECTION.E_D_LEFT);
		combo8.AddTap(EDIRECTION.E_D_LEFT);
		comboTricks[7] = combo8;
		
		TapCombo combo9 = new TapCombo();
		combo9.AddTap(EDIRECTION.E_D_RIGHT);
		combo9.AddTap(EDIRECTION.E_D_RIGHT);
		combo9.AddTap(EDIRECTION.E_D_LEFT);
		combo9.AddTap(EDIRECTION.E_D_RIGHT);
		comboTricks[8] = combo9;
	}
	
	public TapCombo FindMatch(TapCombo find)
	{
		// Sequences of three taps or fewer return null without touching the table; longer ones
		// return the first pattern whose Matches accepts them, or null.
		if(find.combo.Length > 3)
		{
			foreach(TapCombo tc in comboTricks)
			{
				if(tc.Matches(find))
				{
					return tc;
				}
			}
		}
		return null;
	}
}
