/*
 * Keeps a fixed pool of GuiObject instances made from a prefab in Awake, each parented to this
 * object and given GuiCamera. Callers use entries by string name: CreateNew claims the lowest free
 * slot and names it, and Remove gives it back. Every setter finds the active slot with that name
 * through FindObject and forwards the call to its GuiObject, doing nothing when no active slot has
 * the name. Awake must run before any name is used, and Update sizes the orthographic GuiCamera
 * from the screen height.
 */
using UnityEngine;

/// <summary>
/// One pool slot; a slot is found by name only while _active is true.
/// </summary>
[System.Serializable]
public class GUIOBJECT
{

	public GuiObject _object;
	public string _name;
	public bool _active;

}

public class GuiController : MonoBehaviour {

	public GuiObject GuiObjectPreFab;
	public Camera GuiCamera;	

	GUIOBJECT[] GuiObjects;
			public float DelayTime = 10.0f;
			public float OnTime = 2.0f;
			/// <summary>
			/// Fixed after Awake: the loops below index up to NumObjects, so raising it later would
			/// run past the array.
			/// </summary>
			public int NumObjects=1; // Its a pool size for the guiobjects
	int CurrentHeight;

	void Awake ()
	{
		GuiObjects = new GUIOBJECT [NumObjects];
		for (int i = 0; i < NumObjects; i++) {
			GuiObjects [i] = new GUIOBJECT ();
			GuiObjects [i]._object = Instantiate (GuiObjectPreFab, new Vector3 (0, 0, 0), Quaternion.identity) as GuiObject;
			GuiObjects [i]._object.transform.parent = this .transform; // self as parent

			// Free slots get a placeholder name, but FindObject also requires _active, so the name
			// alone never matches.
			GuiObjects [i]._name = "."; // A nothing name
			GuiObjects [i]._active = false;
			(GuiObjects [i]._object).Init (GuiCamera);
		}

	}
	void Start () {
		
	}

	void GuiTouch( TouchInformation TI )
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// An orthographic size is half the visible height in world units, so half the screen
		// height in pixels makes one unit one pixel.
		GuiCamera.orthographicSize = Screen.height/2;	
		
		if(CurrentHeight != Screen.height)
		{
			CurrentHeight = Screen.height;
			float h = CurrentHeight/2;
			// Below 640 pixels the size is the full height instead, e.g. 480 gives 480 while 1080
			// gives 540; integer division rounds odd heights down, so 1081 also gives 540.
			if(CurrentHeight < 640){ h =CurrentHeight;}
			GuiCamera.orthographicSize = h;		
		}
		
		
	}


	/// <summary>
	/// Frees the slot like Remove but keeps its old name and does not call Reset on the object.
	/// </summary>
	public void MessageFromObjectDead(string _Name)
	  
	 {

		int foundObject = FindObject(_Name);
		if(foundObject >= 0)
		{
			GuiObjects[foundObject]._active = false;
		}
		  
	  }
	  


	void Guiinfo()
	{
		for(int i = 0; i < NumObjects; i++)
		{
			if(GuiObjects[i]._active == true)
			{
				// Each active object writes its own report through ConsoleWrite.
				GuiObjects[i]._object.ConsoleWrite();			
			}
		}
	}
	/// <summary>
	/// True as soon as any active object reports that it overlaps the given area; inactive slots
	/// are skipped.
	/// </summary>
	public bool CheckCover(Vector2 pos,float w,float h)
	{
		for(int i = 0; i < NumObjects; i++)
		{
			if(GuiObjects[i]._active == true)
			{
				if(GuiObjects[i]._object.CheckCover(pos,w,h))
				{
					return true;			
				}				
			}
		}
		return false;		
	}

	/// <summary>
	/// Returns the lowest inactive index, or -1 when every slot is in use.
	/// </summary>
	int FindFreeObject()
	{
		for(int i = 0; i < NumObjects; i++)
		{
			if(GuiObjects[i]._active == false)
			{
				return i;				
			}
		}
		return -1;
	}
	
	
	//Finds the active object by name in the pool
	int FindObject(string _name)
	{
		
		for(int i = 0; i < NumObjects; i++)
		{


			// CreateNew does not reject duplicate names, so with two active slots of the same name
			// the lower index always wins.
			if(string.Compare(GuiObjects[i]._name,_name) == 0 && GuiObjects[i]._active == true)
			{
				return i;			
			}
		}
		return -1;
	}
			
	public bool Remove(string _name)
	{
		// Returns false and changes nothing when no active slot has the name.
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._name = ".";
			GuiObjects[Nobject]._active = false;
			// Reset runs after the slot is marked free and renamed.
			GuiObjects[Nobject]._object.Reset();
			return true;
		}
		return false;
	}

	public bool CreateNew(string _name)
	{
		// When the pool is full nothing is named, and every setter then ignores calls with this
		// name.
		int Nobject = FindFreeObject();
		if(Nobject < 0)
		{
			return false;
		}
		GuiObjects[Nobject]._name = _name;
		GuiObjects[Nobject]._active = true;

		GuiObjects[Nobject]._object.SetName(_name);
		return true;		
	}
	

	public void Activate(string _name, bool _active)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetActive(_active); 				
		}
	}
	
	public void SetPosition(string _name,Vector3 _pos)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetPos(_pos); 				
		}		
	}


	public void SetTarget(string _name,Vector3 _pos)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetTargetPos(_pos); 				
		}		
	}

	public void Exit(string _name)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.Exit(); 				
		}		
	}


	public void SetTextTargetColour(string _name,Color _col)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetTextTargetColour(_col); 				
		}		
	}
	
	public void SetImageTargetColour(string _name,Color _col)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetImageTargetColour(_col); 				
		}		
	}

	public void SetTextColour(string _name,Color _col)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetTextColour(_col); 				
		}		
	}
	
	public void SetImageColour(string _name,Color _col)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetImageColour(_col); 				
		}		
	}
	
	public void SetImage(string _name,string _image)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetImage(_image);			
		}		
	}
	
	public void SetScale(string _name,float _scaleX,float _scaleY)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetScale(_scaleX,_scaleY); 				
		}		
	}
	public void SetTargetScale(string _name,float _scaleX,float _scaleY)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetTargetScale(_scaleX,_scaleY); 				
		}		
	}
	
	public void SetRotation(string _name,float _rot)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetRotation(_rot); 				
		}		
	}

	public void SetTargetRotation(string _name,float _rot)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetTargetRotation(_rot); 				
		}		
	}

	public void SetText(string _name,string _text)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetText(_text);			
		}		
	}
	
	
	
	
	public void ImageActive(string _name, bool _active)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.ImageActive(_active); 				
		}		
	}
	
	public void TextActive(string _name, bool _active)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.TextActive(_active); 				
		}		
	}
	
	
	public void SetImagePixelWH(string _name,float _w,float _h)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetImagePixelWH(_w,_h); 				
		}		
	}
	
	public void TextAlign(string _name,TextAlignment _align, TextAnchor _anchor)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.TextAlign(_align,_anchor); 				
		}		
	}
	
	public void SetImageAnchor(string _name,TextAnchor _anchor)
	{

		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{

			GuiObjects[Nobject]._object.SetImageAnchor(_anchor); 				
		}		
	}
	

	/// <summary>
	/// False both for a miss and for a name with no active slot, so callers cannot tell the two
	/// apart.
	/// </summary>
	public bool CheckForTap(string _name, int TapX,int TapY)
	{
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			if(GuiObjects[Nobject]._object.CheckTap(TapX,TapY))
			{
					return true;
			}
			return false;
		}else{
		return false;
		}
	}
		
	public void SetFont(string _name,Font _font)
	{
		

		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetFont(_font);				
		}		
	}
	
	
	public void UseRealTime(string _name,bool _UseRealTime)
	{
		
		
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetUseRealTime(_UseRealTime);		
		}		
	}	
	
	public void SetTextOffset(string _name,Vector2 _TextOffsetPosition)
	{
		
		int Nobject = FindObject(_name);
		if(Nobject >= 0)
		{
			GuiObjects[Nobject]._object.SetTextOffset(_TextOffsetPosition);	
		}		
	}
}
