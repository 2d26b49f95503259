/*
 * Holds one beat of a map: its time in seconds, its key index, and flags other components set as
 * the beat is displayed, clicked and handled. The clicked and handled flags can only be set, while
 * displayed can be turned on and off. Time and getTime return the same value.
 */
using System;
using UnityEngine;

[Serializable]
public class BeatObject
{
	private float time;
	
	private int key;
	
	private bool clicked;

	private bool displayed;
	
	private bool handled;

	public float Time
	{
		get
		{
			return this.time;
		}
	}
	
	/// <summary>
	/// Not assigned here, so it stays 0 until a caller sets it.
	/// </summary>
	public float timeToNext { get; set; }
	
	public BeatObject(float time, int key)
	{
		this.time = time;
		this.key = key;
		this.clicked = false;
		this.displayed = false;
		this.handled = false;
	}
	
	public float getTime()
	{
		return this.time;
	}
	
	public int getKey()
	{
		return this.key;
	}
	
	public override string ToString()
	{
		return "Time: " + this.time + ", key: " + this.key;
	}
	
	public bool isClicked()
	{
		return this.clicked;
	}
	
	public void setClicked()
	{
		this.clicked = true;
	}
	
	public void setDisplayed(bool val)
	{
		this.displayed = val;
	}
	
	public bool isDisplayed()
	{
		return this.displayed;
	}
	
	public bool isHandled()
	{
		return this.handled;
	}
	
	public void setHandled()
	{
		this.handled = true;
	}
	
}
