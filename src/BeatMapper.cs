/*
 * A recording tool for beat maps. After a one-second delay it plays the attached audio, and while
 * that plays, each press of keypad 7, 4, 1, 9, 6 or 3 appends the current clip time with key 0 to
 * 5 as "time,key;" to beatMap.txt, the format BeatManager splits. The matching on-screen texture
 * lights white for .3 seconds as feedback. Pressing Escape or destroying the object closes the
 * writer.
 */
using System.Collections;
using System.IO;
using UnityEngine;


public class BeatMapper : MonoBehaviour
{
	/// <summary>
	/// Indexed by key 0..5; the starting color of textures[0] is the color every texture returns
	/// to.
	/// </summary>
	public GUITexture[] textures;

	private StreamWriter w;

	private AudioSource source;
	
	private float timeInterval;

	private Color originalColor;
	
	private void Start()
	{
		this.originalColor = textures[0].color;
		
		this.source = base.gameObject.GetComponent<AudioSource>();
		
		// A file from an earlier session is kept: the new beats are added after its own.
		if (!File.Exists("beatMap.txt")) 
		{
			this.w = File.CreateText("beatMap.txt");
		}
		else
		{
			this.w = File.AppendText("beatMap.txt");
		}
		base.StartCoroutine(delayedPlay());
	}
	
	private IEnumerator delayedPlay()
	{
		yield return new WaitForSeconds(1f);
		this.source.Play();
	}

	private IEnumerator backToNormal(int index)
	{
		yield return new WaitForSeconds(.3f);
		this.textures[index].color = this.originalColor;
	}

	private void lightUp(int index)
	{

		// A second press while lit restores the color at once; the pending coroutine later sets
		// that same color again.
		if (this.textures[index].color == this.originalColor)
		{
			this.textures[index].color = Color.white;
			base.StartCoroutine("backToNormal", index);
		} else
		{
			this.textures[index].color = this.originalColor;
		}
	}
	
	private void Update()
	{
		if (this.source.isPlaying)
		{
			
			// Keys are read only while the audio plays, so presses before the delayed start are
			// not written.
			if (Input.GetKeyDown(KeyCode.Keypad7))
			{
				this.w.Write(this.source.time + ",0;");
				Dev.Log("wrote" + this.source.time + ",0;");

				lightUp(0);
			}
			
			if (Input.GetKeyDown(KeyCode.Keypad4))
			{
				this.w.Write(this.source.time + ",1;");
				Dev.Log("wrote" + this.source.time + ",1;");

				lightUp(1);
			}

			if (Input.GetKeyDown(KeyCode.Keypad1))
			{
				this.w.Write(this.source.time + ",2;");
				Dev.Log("wrote" + this.source.time + ",2;");
				
				lightUp(2);
			}

			if (Input.GetKeyDown(KeyCode.Keypad9))
			{
				this.w.Write(this.source.time + ",3;");
				Dev.Log("wrote" + this.source.time + ",3;");
				
				lightUp(3);
			}

			if (Input.GetKeyDown(KeyCode.Keypad6))
			{
				this.w.Write(this.source.time + ",4;");
				Dev.Log("wrote" + this.source.time + ",4;");
				
				lightUp(4);
			}

			if (Input.GetKeyDown(KeyCode.Keypad3))
			{
				this.w.Write(this.source.time + ",5;");
				Dev.Log("wrote" + this.source.time + ",5;");
				
				lightUp(5);
			}
		}
		
		if (Input.GetKey(KeyCode.Escape))
		{
			this.w.Close();
			Dev.Log("Closed output");
		}
	}

	private void OnDestroy()
	{
		// Quitting or leaving the scene without Escape still writes out the beats recorded so far.
		if (this.w != null)
		{
			this.w.Close();
		}
	}
}
