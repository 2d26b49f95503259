/*
 * Keeps one static latency value shared program-wide, with a key name and zero default as
 * constants.
 */
using UnityEngine;

public class LatencyManager : MonoBehaviour {
	
	private const string key = "Latency";
	private const float default_value = 0;
	public static float latency;
}
