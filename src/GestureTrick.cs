/*
 * Extends the base trick with a gesture and its own point value, both stored after the base setup
 * in Instantiate.
 */
using System;
using UnityEngine;

public class GestureTrick : Trick
{
	private Gesture trickGesture;
	private float points;
	
	public Gesture GetGesture()
	{
		// Each call builds a new gesture of four directions cast from Random.Range(0, 4), whose
		// upper bound is exclusive.
		Gesture gesture = new Gesture();
		for(int i = 0; i < 4; ++i)
		{
			gesture.AddDirection((EDIRECTION)UnityEngine.Random.Range(0, 4));
		}
		return gesture;
	}
	
	public void Instantiate(string trickName, float receivePoint, float kickPoint, AnimationState animState, EDIFFICULTYLEVEL difficultyLevel, AnimationState animFail, Gesture trickGesture, float points)
	{
		base.Instantiate(trickName, receivePoint, kickPoint, animState, difficultyLevel, animFail);
		this.trickGesture = trickGesture;
		this.points = points;
	}
	
	/// <summary>
	/// The new keyword hides Trick.GetPoints, so a caller holding this object as a Trick gets the
	/// base points field instead.
	/// </summary>
	public new float GetPoints()
	{
		return points;	
	}
}
