/*
 * Shows a translated label, optionally with a second TextMesh as a black shadow, and fades it in
 * from transparent to white. Highlight must be called every frame to hold the highlight colour,
 * because Update clears the flag.
 */
using UnityEngine;

public class FontTextShadow : MonoBehaviour {
	
	string OrigionalText;
	
	float ChangeTime = 0;
	
	public Color Current;
	public Color Want = Color.white;
	
	bool HighlightOn = false;
	
	
	
	
	public TextMesh[] Meshes;
	
	void Awake()
	{
		
		//make the collider smaller
		
		
		BoxCollider bc = this.gameObject.GetComponent<BoxCollider>();
		
		// Halves the collider's width so the tap area is narrower than the text.
		if(bc != null)
		{
			Vector3 nSize = bc.size;
			
			nSize.x = nSize.x/2.0f;
			
			bc.size = nSize;
		}
		
		
		ChangeTime = 0;
		Current = new Color(0,0,0,0);
		Want = Color.white;
		
	
		
		// Meshes[0] is the main text and Meshes[1], if present, is the shadow; at least one
		// TextMesh is required.
		Meshes = this.gameObject.GetComponentsInChildren<TextMesh>();
		
		OrigionalText = Meshes[0].text;
		
		SetText();
		
		Meshes[0].renderer.material.color = new Color(0,0,0,0);
		if(Meshes.Length > 1)
		{
			Meshes[1].renderer.material.color = new Color(0,0,0,0);
		}
		
	}
	
	public bool Init2Done = false;
	
	Vector3 StartScale = Vector3.zero;
	
	void Init2()
	{
		if(Init2Done) return;
		Init2Done = true;
		
		// StartScale is read once, at the first Click, and reused as the resting size for every
		// later click.
		StartScale = transform.localScale;
	}
	
	void OnDisable()
	{
		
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
	
	
	void Click()
	{
		Init2();
		iTween.ScaleTo(this.gameObject, StartScale - new Vector3(0.2f, 0.2f, 0.2f), 0.1f);
		Invoke("ClickOff", 0.2f);
	}
	void ClickOff()
	{
		iTween.ScaleTo(this.gameObject, StartScale, 0.2f);
	}
	
	void Update()
	{
		
		// ChangeTime grows by 1.5 per second and Lerp clamps it at 1, so Current reaches Want
		// about 0.67 seconds after a change.
		Current = Color.Lerp(Current, Want, ChangeTime);
		ChangeTime += Time.deltaTime*1.5f;
		
		if(Meshes.Length > 1)
		{
			Meshes[1].renderer.material.color = new Color(0,0,0,Current.a);
		}
		
		
		if(HighlightOn)
		{
			Meshes[0].renderer.material.color = FocusController.OVERCOLOR;
		} else{
			Meshes[0].renderer.material.color = Current;
		}
		
		HighlightOn = false;
		
		
	}
	
	public void FadeOffText()
	{
		Want = new Color(0,0,0,0);
		ChangeTime = 0;
	}

	public void Highlight()
	{
		HighlightOn = true;	
	}

}
