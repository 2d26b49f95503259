/*
 * At start, replaces the first child TextMesh's text with its translation and copies it to a
 * second mesh when one exists.
 */
using UnityEngine;

public class FontTextTrans : MonoBehaviour {
	
	
	string OrigionalText;
	
	
	public TextMesh[] Meshes;
	
	// Use this for initialization
	void Start () {
	
		
		Meshes = this.gameObject.GetComponentsInChildren<TextMesh>();
		
		OrigionalText = Meshes[0].text;
		
		SetText();
	}
	
	void SetText()
	{
		
		
		string NewText = Translation.GetString(OrigionalText);
		
		Meshes[0].text =  NewText;
		
		
		if(Meshes.Length > 1)
		{
			Meshes[1].text = Meshes[0].text = NewText;
		}
	}
}
