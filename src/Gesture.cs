/*
 * Holds an ordered sequence of swipe directions, with value equality, prefix testing and text
 * forms. Equals and GetHashCode both use the full sequence in order, so equal gestures hash alike.
 */
using System;

[System.Serializable]
public class Gesture
{
	public EDIRECTION[] directions = new EDIRECTION[0];
	public void AddDirection(EDIRECTION direction)
	{
		// Grows the array by one slot on each call, copying the old contents.
		Array.Resize<EDIRECTION>(ref directions, directions.Length + 1);
		directions[directions.Length - 1] = direction;
	}
	
	public override bool Equals(object gesture)
	{
		// The cast throws for an argument of another type, and a null argument fails when its
		// length is read.
		Gesture gestureB = (Gesture)gesture;
		if(directions.Length != gestureB.directions.Length)
		{
			return false;	
		}
		
		for(int i = 0; i <= (directions.Length - 1); ++i)
		{
			if(directions[i] != gestureB.directions[i])
			{
				return false;	
			}	
		}
		
		return true;
	}
	
	public int GetLength()
	{
		return directions.Length;	
	}
	
	public override int GetHashCode()
	{
		string str = string.Empty;
		foreach(EDIRECTION d in directions)
		{
			str += d.ToString();	
		}
		
		return str.GetHashCode();
	}
	
	public bool IsStarting(Gesture g)
	{
		// True only for a strict prefix. Example: [LEFT, UP] starts [LEFT, UP, DOWN] but not
		// [LEFT, UP] itself.
		if((g.directions.Length - 1) < (directions.Length - 1)) 
		{
			for(int i = 0; i <= (g.directions.Length - 1); ++i)
			{
				if(g.directions[i] != directions[i])
				{
					return false;	
				}	
			}
			
			return true;
		}
		
		return false;
	}
	
	public override string ToString()
	{
		string str = string.Empty;
		foreach(EDIRECTION d in directions)
		{
			str += d + "\n";	
		}
		
		return str;
	}
}
