/*
 * Holds a song's title, formatted title, length and its beat maps. Beat maps are added one at a
 * time and looked up by difficulty.
 */
using System;
using UnityEngine;
 
public class Song {

	public BeatMap[] beatMaps;
	private string title = string.Empty;
	private string formattedtitle = string.Empty;
	private int durationInSeconds;
	private AudioClip file;
	
	public Song(string title, int durationInSeconds, string formattedtitle)
	{
		this.formattedtitle = formattedtitle;
		this.title = title;
		this.beatMaps = new BeatMap[0];
		this.durationInSeconds = durationInSeconds;
	}
	
	public float GetDuration()	{ return this.durationInSeconds; }
	
	public void AddBeatMap(BeatMap map)	
	{
		// Grows the array by one slot for each map added.
		System.Array.Resize<BeatMap>(ref beatMaps,beatMaps.Length+1);
		beatMaps[beatMaps.Length-1] = map;
	}
	
	/// <summary>
	/// Returns the first map with the matching difficulty, and throws an Exception if there is
	/// none.
	/// </summary>
	public BeatMap GetMapByDifficulty (EDIFFICULTYLEVEL difficulty) 
	{
		foreach(BeatMap map in beatMaps)
		{
			if(map.GetDifficulty()==difficulty)
				return map;
		}
		
		throw new Exception ("couldn't find map...");
	}
	
	public string GetTitle() { return title; }
	public string GetFormattedTitle() { return formattedtitle; }
	
	
}
