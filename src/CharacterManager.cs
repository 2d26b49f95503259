/*
 * Builds the fixed roster of eight playable characters and offers lookups into it. Init must run
 * before either lookup, because Awake is empty and nothing else fills the array here. Each
 * character is created with its name, age, country and EPLAYER type, then given one one-shot
 * hype-fail sound hosted on this GameObject. Both lookups scan the array in index order and return
 * the first match, or null if nothing matches.
 */
using UnityEngine;
/// <summary>
/// A class controlling the characters, including which characters are locked etc.
/// </summary>
public class CharacterManager : MonoBehaviour {
	
	Character jalrania, bakemono, ladyDye, junior, sonny, elLobo, catioGuillory, fromaggio;
	
	/// <summary>
	/// Init fills slots 0 to 7 in a fixed order, starting with Jalrania at 0 and ending with
	/// Fromaggio at 7.
	/// </summary>
	public Character[] characters = new Character[8];
	// Use this for initialization
	void Awake () {
		
	}
	
	public void Init(){
		// Jalrania is the only character given EPLAYER.E_P_ALL; each other character gets its own
		// EPLAYER value.
		jalrania = new Character("Jalrania", 25, "Portugal", EPLAYER.E_P_ALL);
		SoundEffect HFailSFX = new SoundEffect("hype/male_fail", null, ESOUNDEFFECTTYPE.E_D_ONESHOT,gameObject, 0.5f );
		jalrania.AddHypeFailSF(HFailSFX);
		
		bakemono = new Character("Bakemono", 22, "Japan", EPLAYER.E_P_BAKEMONO);
		SoundEffect bakeSFX = new SoundEffect("hype/male_hype2", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, gameObject, 0.5f);
		bakemono.AddHypeFailSF(bakeSFX);
		
		ladyDye = new Character("Lady Dye", 19, "England", EPLAYER.E_P_LADY_DYE);
		SoundEffect ladyDyeSFX = new SoundEffect("hype/female_hype", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, gameObject, 0.5f);
		ladyDye.AddHypeFailSF(ladyDyeSFX);
		
		junior = new Character("Junior", 17, "Brazil", EPLAYER.E_P_JUNIOR);
		SoundEffect juniorSFX = new SoundEffect("hype/male_hype3", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, gameObject, 0.5f);
		junior.AddHypeFailSF(juniorSFX);
		
		sonny = new Character("Sonny", 24, "United States", EPLAYER.E_P_SONNY);
		SoundEffect sonnySFX = new SoundEffect("hype/male_fail2", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, gameObject, 0.5f);
		sonny.AddHypeFailSF(sonnySFX);
		
		elLobo = new Character("El Lobo", 25, "Spain", EPLAYER.E_P_EL_LOBO);
		SoundEffect elLoboSFX = new SoundEffect("hype/male_hype", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, gameObject, 0.5f);
		elLobo.AddHypeFailSF(elLoboSFX);
		
		catioGuillory = new Character("Catio Guillory", 28, "France", EPLAYER.E_P_CATIO_GUILLORY);
		SoundEffect catioSFX = new SoundEffect("hype/jalrania_hype", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, gameObject, 0.5f);
		catioGuillory.AddHypeFailSF(catioSFX);
		
		
		fromaggio = new Character("Fromaggio", 20, "Italy", EPLAYER.E_P_FROMAGGIO);
		SoundEffect fromaggioSFX = new SoundEffect("hype/female_fail", null, ESOUNDEFFECTTYPE.E_D_ONESHOT, gameObject, 0.5f);
		fromaggio.AddHypeFailSF(fromaggioSFX);
		
		characters[0] = jalrania;
		characters[1] = bakemono;
		characters[2] = ladyDye;
		characters[3] = junior;
		characters[4] = sonny;
		characters[5] = elLobo;
		characters[6] = catioGuillory;
		characters[7] = fromaggio;

	}
	
	
	
	/// <summary>
	/// Matches by reference against playerPrefab, which is only set through Character.SetPrefab. A
	/// character whose prefab was never set cannot match a real object.
	/// </summary>
	public Character GetCharacterByObject(GameObject obj){
		foreach(var c in characters){
			if(c.playerPrefab == obj)
				return c;
		}
		return null;
	}
	
	/// <summary>
	/// The comparison is exact and case-sensitive against the constructor name, so "Lady Dye"
	/// matches but "lady dye" does not.
	/// </summary>
	public Character GetCharacterByName(string name){
		foreach(var c in characters){
			if(c.name == name)
				return c;
		}
		return null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
