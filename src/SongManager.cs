using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Builds the songs that the levels play: the list "SongList" gives each song's title, length in
/// seconds and title as shown, and "BeatMaps/title/difficulty" one beat map per difficulty.
/// </summary>
public class SongManager : MonoBehaviour {

	private Hashtable songs = new Hashtable();

	/// <summary>
	/// Called by LevelManager and again by every BeatManager (re)start; the songs are built by the
	/// first call and kept.
	/// </summary>
	public void Init() {
		if (songs.Count > 0) {return;}

		TextAsset list = (TextAsset)Resources.Load("SongList");

		foreach (string line in list.text.Split('\n')) {
			if (line.Trim() == string.Empty) {continue;}

			// title,seconds,formatted title
			string[] fields = line.Split(',');
			Song song = new Song(fields[0].Trim(), int.Parse(fields[1]), fields[2].Trim());

			foreach (EDIFFICULTYLEVEL difficulty in Enum.GetValues(typeof(EDIFFICULTYLEVEL))) {
				TextAsset map = (TextAsset)Resources.Load("BeatMaps/" + song.GetTitle() + "/" + difficulty);
				song.AddBeatMap(new BeatMap(difficulty, map.text.Trim()));
			}

			songs.Add(song.GetTitle(), song);
		}
	}

	/// <summary>
	/// Null for a title that is not in the list.
	/// </summary>
	public Song GetSongByTitle(string title) {
		return (Song)songs[title];
	}
}
