/*
 * Scrolls a vertical column of clothing items for one clothing type and reports which unlocked
 * entry is chosen. SetIndex must run first: it builds one ClothingItem per list entry, spaced Mod
 * apart downward, and moves the column to the entry whose RonIndex matches. Touch callbacks drag
 * WantY within MinY..MaxY and, on release, snap it to an unlocked entry. Update eases CurrentY
 * toward WantY, derives SelectedIndex from that position, and scales and fades each item by its
 * distance from OffsetY.
 */
using UnityEngine;
using System.Collections;

public class CustomizeSlide : MonoBehaviour {

	
	public ClothingItem ClothingPrefab;
	public _clothing._types Type;
	
	public float MinY = 0;
	public float MaxY = 0;
	
	/// <summary>
	/// Vertical spacing between items; SetIndex multiplies it by YRatio before use.
	/// </summary>
	public float Mod = 0;
	
	
	
	
	public float WantY = 0;
	public float CurrentY = 0;
	
	public int SelectedIndex = 0;
	public int OldSelectedIndex = 0;
	

	public float OffsetY = 0;
	
	
	Vector2 FirstTouch = Vector2.zero;
	int Finger = 0;
	
	
	
	float XRatio;
	float YRatio;
	float BestRatio;
	
	Transform MyTransform = null;
	
	float Alpha = 0;
	float AlphaWant = 1;
	
	public _clothing[] ClothingList;
	
	
	ClothingItem[] NewItems;
	
	bool LastScrollUp = false;
	
	
	void Start () {
		MyTransform = this.gameObject.transform;
		
		YRatio = (float)Screen.height / 320;
		XRatio = (float)Screen.width / 480;
		
			
	}
	
	
	/// <summary>
	/// SetIndex runs before the first yield, so its work happens during the StartCoroutine call.
	/// </summary>
	IEnumerator SetIndexThreaded(int _index)
	{
	    SetIndex(_index);
	    yield return new WaitForSeconds (0.01f);
	}
	public void SetIndex(int _index, bool coRoutine)
	{
		if(coRoutine){
		    StartCoroutine("SetIndexThreaded", _index);
		} else {
			SetIndex( _index );
		}
	}
	
	public void SetIndex(int _index)
	{
		
		MyTransform = this.gameObject.transform;
		
		YRatio = (float)Screen.height / 320;
		XRatio = (float)Screen.width / 480;
		
		
		// BestRatio is the smaller of the two ratios to the 480x320 reference; 1024x768 gives
		// XRatio 2.13, YRatio 2.4 and BestRatio 2.13.
		BestRatio = XRatio;
		if(YRatio < XRatio) BestRatio = YRatio;
		
		
		
		OffsetY *= YRatio;

		Finger = -1;
		
		SelectedIndex = 0;
		
		
		int NumberItems = Clothing.instance.GetNumberItems(Type);
		NewItems = new ClothingItem[NumberItems];
		
		
		
		Mod *= YRatio;
		
		// Sets the column's travel limit: with 5 items and a scaled Mod of 60, MaxY is 240.
		MaxY = Mod*(NumberItems-1);
		
		this.ClothingList = Clothing.instance.GetList(Type);
			
		
		float CurrentYPos = 0;
		
		for( int i = 0; i < NumberItems; i++ ){
			
			
			
			
			NewItems[i] = (ClothingItem)Instantiate(ClothingPrefab, new Vector3(-164*BestRatio, CurrentYPos, 0), Quaternion.identity);
			
			NewItems[i].transform.parent = this.gameObject.transform;
			
			NewItems[i].SetItem(this.ClothingList[i].ImageName, this.ClothingList[i].Locked);
			
			CurrentYPos -= Mod;
		}
				
		
		
		
		int cont = 0;
		
		// Maps the external RonIndex to a list position; if no entry matches, SelectedIndex stays
		// 0.
		foreach(_clothing C in this.ClothingList){
			
			if(_index == C.RonIndex){
				SelectedIndex = cont;
			}
			cont++;
		}
		
		
		OldSelectedIndex = SelectedIndex;
		
		
		WantY = CurrentY = MinY + Mod*SelectedIndex;
		
		MyTransform.position = new Vector3(0, CurrentY + OffsetY, 0);
	}
	
	public int GetIndex()
	{
		ClothingList = Clothing.instance.GetList(Type);
		
		// A locked entry is never returned; the last accepted position is reported and kept
		// instead.
		if(ClothingList[SelectedIndex].Locked)
		{
			return ClothingList[OldSelectedIndex].RonIndex;
		}
		
		OldSelectedIndex = SelectedIndex;
		
		return ClothingList[SelectedIndex].RonIndex;
	}
	
	
	void OnDisable()
	{
	}
	
	public void TouchTap(TouchInformation TI){
		Finger = TI.TouchNumber;
		FirstTouch = TI.Position;
		
	}
	
	public void TouchHeld(TouchInformation TI){
		
		if(Finger == TI.TouchNumber)
		{
			Vector2 dif = TI.Position - FirstTouch;
			dif *= 1.0f;
			
			
			// A downward drag (negative y) makes the release search step toward lower indices.
			if(dif.y < 0)
			{
				LastScrollUp = true;
			} else {
				LastScrollUp = false;
			}
			
			
			WantY += dif.y;
			
			WantY = Mathf.Clamp(WantY, MinY, MaxY);
			
			FirstTouch = TI.Position;
			
			
		}
		
	}
	
	
	
	public void TouchRelease(TouchInformation TI){
		
		if(Finger == TI.TouchNumber)
		{
			Finger = -1;
			
			
			// Steps past locked entries in the last drag direction and reverses at either end of
			// the list.
			while(ClothingList[SelectedIndex].Locked)
			{
				if(LastScrollUp){
					SelectedIndex--;
					if(SelectedIndex <= 0)
					{
						SelectedIndex = 0;
						LastScrollUp = false;
					}
				} else {
					SelectedIndex++;
					
					if(SelectedIndex >= ClothingList.Length){
						SelectedIndex = ClothingList.Length-1;
						LastScrollUp = true;
					}
				}
				
			}
			
			WantY = MinY + SelectedIndex*Mod;
		}
		
	}
	
	void Update () {
		
		Alpha = Mathf.Lerp(Alpha, AlphaWant, Time.deltaTime*2);
		
		
		
		// Eases faster while a finger is down (rate 10) than while settling after release (rate
		// 4).
		if(Finger == -1)
		{
			CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime*4);
		}else {
			CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime*10);
		}
		
		
		
		
		MyTransform.localPosition = new Vector3(MyTransform.localPosition.x, CurrentY + OffsetY, 0);
		
		
		// Rounds the position to the nearest index: with MinY 0, Mod 60 and CurrentY 100,
		// (100+30)/60 = 2.17, so the index is 2.
		float tSI = CurrentY+Mod/2-MinY;
		
		tSI = tSI/Mod;
		
		SelectedIndex = (int)tSI;
		
		foreach(ClothingItem CL in NewItems)
		{
			float Dist = Mathf.Abs( CL.gameObject.transform.position.y - OffsetY );
			
			Dist = Mathf.Clamp(Dist, 0, 65*YRatio);
			
			// Items within 10*YRatio of OffsetY show at full size and opacity. Alpha falls
			// linearly to zero at 65*YRatio, so an item 32.5 away with YRatio 1 gets half of
			// Alpha.
			if(Dist < 10*YRatio)
			{
				Dist = 0;
				
				CL.transform.localScale = new Vector3(0.4f * BestRatio ,0.4f* BestRatio, 1);
			} else {
				
				CL.transform.localScale = new Vector3(0.3f* BestRatio,0.3f* BestRatio, 1);
				
			}
			
			
			Dist /= 65*YRatio;
			
			float Alp = (1-Dist)*Alpha;
			
			
			
			CL.SetColorAlpha(Alp);
			
		}
		
		
		
		
	}
	
	public void SetSelectedIndex(int index)
	{
		
			WantY = MinY + index*Mod;
		
	}
	
}
