using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class TapCombo
{
	public EDIRECTION[] combo=new EDIRECTION[0];
	
	public void AddTap(EDIRECTION direction)
	{
		Array.Resize(ref combo, combo.Length+1);
		combo[combo.Length-1]=direction;
		
		
		if(combo.Length>4)
		{
			DiscardFirst();
		}
	}
	public void Clear()
	{
		combo=new EDIRECTION[0];
	}
	
	/// <summary>
	/// Matches exactly, or with tC's first tap ignored. For example, L,R,L matches tC R,L,R,L.
	/// </summary>
	public bool Matches(TapCombo tC)
	{
		var result=true;
		
		if(tC.combo.Length!=combo.Length)
		{
			result=false;
		}
		else
		{
			for(var i=0;i<=tC.combo.Length-1;i++)
			{
				if(combo[i]!=tC.combo[i])
				{
					result=false;	
				}	
			}
		}
		
		if(!result)
		{// try to find a match by ignoring the first tap as sometimes there can be a missed tap
			var tempCombo=new TapCombo();
			
			// create the temp combo by ignoring the first part of the incoming tC
			for(var i=1;i<=tC.combo.Length-1;i++)
			{
				tempCombo.AddTap(tC.combo[i]);
			}
			result=tempCombo.combo.Length==combo.Length;
				
			for(var i=0;result && i<=tempCombo.combo.Length-1;i++)
			{
				if(combo[i]!=tempCombo.combo[i])
				{
					result=false;	
				}	
			}	
		}
		return result;
	}
	
	public void DiscardFirst()
	{
		for(var i=0;i<combo.Length-1;i++)
		{
			combo[i]=combo[i+1];
		}
		// Called only with more than four entries. On an empty array the resize to −1 would throw.
		Array.Resize(ref combo, combo.Length-1);
	}
	public override string ToString()
	{
		var tString="";
		foreach(var c in combo)
		{
			tString=tString+c+"\n";
		}
		return tString;
	}
}
