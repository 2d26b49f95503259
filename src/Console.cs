/*
 * Shows an on-screen text console drawn through GuiController entries; tapping the translucent
 * "consoleicon" entry made in Start opens it. While open, Update reads typed characters into
 * CurrentLine and redraws the "console" entry each frame with the output so far, a prompt and a
 * blinking cursor. Enter echoes the line, and SendMyMessage broadcasts its first word as a Unity
 * message name to each TopLevelObjects hierarchy, passing all the words. So lowercase methods such
 * as cls or jigsaw run when this component sits in one of those hierarchies. Out appends to static
 * output that any code can write to.
 */
using System.Collections.Generic;
using UnityEngine;


public class Console : MonoBehaviour
{
	public GuiController GC;
	private string DefaultString = "iConsole V1.2\nBy J Smith\n\nBe careful this console allows you to access low level functions!\ntype commnds for help.\n";
	public GameObject[] TopLevelObjects;
	public Font consoleFont;
	public Color BackColor = Color.black;

	/// <summary>
	/// Static so that the static Out can append without an instance; every Console shares this
	/// text, and Start resets it to the banner.
	/// </summary>
	private static string ConsoleOutput ;
	private static string CurrentLine ;

	/// <summary>
	/// Frame counter used only to blink the cursor.
	/// </summary>
	private int count=0;
	private bool ConsoleActive ;
	private bool LineEntered;

	private string LastMessage = string.Empty;
	
	void Awake ()
	
	{
		
	}
	
	void Start ()
	
	{
		ConsoleActive = false;
		GC.CreateNew ("consoleicon");
		GC.Activate ("consoleicon", true);
		GC.ImageActive ("consoleicon", true);
		GC.TextActive ("consoleicon", false);
		GC.SetImage ("consoleicon", "console");
		GC.SetImageColour ("consoleicon", new Color (1.0f, 1.0f, 1.0f, 0.3f));
		GC.SetPosition ("consoleicon", new Vector3 (0.5f, -0.5f, 0));
		GC.SetImageAnchor ("consoleicon", TextAnchor.LowerRight);
		
		
		LineEntered = true;
		ConsoleOutput = DefaultString;
		CurrentLine = string.Empty;
		Messenger<TouchInformation>.AddListener("TouchTap",TouchTap);
	
	}

	private void TouchTap(TouchInformation TI)
	{
		if (ConsoleActive == true) {
			// In the editor, taps while the console is open do nothing; typing comes from
			// Input.inputString in either case.
			if (Application.isEditor == false) {
					if (GC.CheckForTap ("consoleicon",(int)TI.Position.x,(int)TI.Position.y)) {
							PopKeyboard ();
					}
			} 
			
		} else {
			// While closed, a tap that GuiController reports inside the icon opens the console.
			if (GC.CheckForTap ("consoleicon",(int)TI.Position.x,(int)TI.Position.y)) {
				TurnOnConsole ();
			}
		}
	}

	void Update()
	
	{
		if (ConsoleActive == true) {
			ReadKeyboard ();
			count++;
			// Bit 3 of count flips every 8 frames, so the cursor shows for 8 frames and hides for
			// 8: counts 8 to 15 draw "_", 16 to 23 do not.
			if ((count & 8) > 0) {
					GC.SetText ("console", ConsoleOutput + ">" + CurrentLine + "_");
			} else {
					GC.SetText ("console", ConsoleOutput + ">" + CurrentLine);
			}
		}
	}
	void ReadKeyboard()
	{

		if(Input.anyKeyDown)
		{
			char c;
			// inputString holds only the characters typed this frame, handled in order, so a
			// backspace or Enter in the same frame applies to what came before it.
			string COPY = Input.inputString;

			for ( int i = 0; i < COPY.Length ; i++)
			{
				c = COPY[i];
				if(c == "\b"[0]) // backspace
					{
					// Backspace on an empty line is skipped, since Remove would throw on index -1.
					if(CurrentLine.Length != 0){
				   		CurrentLine = CurrentLine.Remove(CurrentLine.Length - 1);
					}
					}
					else if (c == '\n' || c == '\r') // enter/return
					{
						// The line is echoed before dispatch so any Out text from the command
						// appears beneath it.
						ConsoleOutput += ">"+CurrentLine+"\n";
						SendMyMessage(CurrentLine);
						CurrentLine =string.Empty;
					}
					else
					{
						CurrentLine += c;
					}
				
			}

		}

	}
	
	// ALL CONSOLE COMMANDS & MANAGEMENT \/\/\/
	
	void Test(string[] CommandLine)
	
	{
		string stringOut;
		if(GetCommandLine(CommandLine,"-ip",out stringOut))
		{
			Out ("Found ip "+stringOut);
		}
		float floatOut;
		if(GetCommandLine(CommandLine,"-port",out floatOut))
		{
			Out ("Found Port " + floatOut);
		}

	}

	 void SendMyMessage(string message)
	{
		LastMessage = message;
		// Lowercasing lets typed commands match the lowercase method names below, whatever case
		// was typed.
		message = message.ToLower ();
		// Collapsing runs of four, three and then two spaces turns a run of five into one: five
		// becomes two after the first pass, then one after the last.
		message = message.Replace ("    ", " ");
		message = message.Replace ("   ", " ");
		message = message.Replace ("  ", " ");
		// Tokens keep their flags, e.g. "jigsaw -v2" gives ["jigsaw", "-v2"].
		string[] CommandLine = message.Split (' ');

		for (int i=0; i<TopLevelObjects.Length; i++) {
				// The first word names the method to call and the whole array, command word
				// included, is its argument; with DontRequireReceiver an unknown command does
				// nothing and prints nothing.
				TopLevelObjects [i].BroadcastMessage (CommandLine [0], CommandLine, SendMessageOptions.DontRequireReceiver);
		}			

		   
	}
	
	void help()
	
	{
		commands ();
		
	}
	
	void quit()
	
	{
		exit ();
		
	}
	
	void exit()
	
	{
		// Written before closing, so "Ok." is still in the shared output the next time the console
		// opens.
		Out ("Ok.");
		TurnOffConsole ();
		
	}
	
	void cls()
	
	{
		// Only the history is cleared; Update still redraws the prompt and current line.
		ConsoleOutput = string.Empty;
	}
	
	void about()
	
	
	{
		Out(DefaultString);        
	}
	
	void info()
	
	
	{
		
		Out("Game Object Information:");
		
		// FindObjectsOfTypeAll counts every loaded object of the type, including assets and
		// inactive objects, not only those in the scene.
		Out("All "+Resources.FindObjectsOfTypeAll(typeof(Object)).Length);
		Out("Textures "+Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
		Out("AudioClips "+Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length);
		Out("Meshes "+Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length);
		Out("Materials "+Resources.FindObjectsOfTypeAll(typeof(Material)).Length);
		Out("GameObjects "+Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
		Out("Components "+Resources.FindObjectsOfTypeAll(typeof(Component)).Length);
		
		Out("");
		Out("GFX RAM : "+SystemInfo.graphicsMemorySize);
		Out("GFX DEVICE : "+SystemInfo.graphicsDeviceName);
		Out("");
	
	}

	
	//  GENERIC CONSOLE FUNCTIONS - AVAILABLE ONLY FROM LOCAL CONSOLE  ///////////////////////////
	void TurnOnConsole()
	{
		
		ConsoleActive = true;
		
		// If the pool has no free slot, CreateNew fails and every later call for "console" finds
		// nothing, so the console is active but not drawn.
		GC.CreateNew ("console");
		GC.Activate ("console", true);
		GC.ImageActive ("console", true);
		GC.TextActive ("console", true);
		GC.TextAlign ("console", TextAlignment.Left, TextAnchor.LowerLeft);
        GC.SetImage ("console", "white");
		GC.SetTextColour ("console", Color.green);
		GC.SetImagePixelWH ( "console" , Screen.width*2 , Screen.height*2);
		GC.SetImageColour ("console", BackColor);
		GC.SetPosition ("console", new Vector3 (-0.51f, -0.51f, 0.0f));
		GC.SetImageAnchor ("console", TextAnchor.LowerLeft);
		GC.SetFont("console", consoleFont); 
		GC.SetTextOffset ("console", new Vector2 (0.02f, 0.02f));
		Messenger.Broadcast ("console visable");
	}

	void TurnOffConsole()
	{
		
		ConsoleActive = false;

		// Removing frees the pool slot, so the next TurnOnConsole can claim one again with
		// CreateNew.
		GC.Remove ("console");
		
		Messenger.Broadcast ("console nonvisable");
	}
	
	public void PopKeyboard()
	{

	}

	/// <summary>
	/// Each call adds one line; Update shows it on the next frame while the console is open.
	/// </summary>
	public static void Out(string s)
	{
		ConsoleOutput = ConsoleOutput + s + "\n";
	}
	
	static bool GetCommandLine(string[] CommandLine,string _control,out string _outstring)
	{
		foreach(string s in CommandLine)
		{
			if(s.StartsWith(_control) == true)
			{
				_outstring = s.Remove(0,_control.Length);
				return true;
			}			
		}
		_outstring = string.Empty;
		return false;
	}
	
	/// <summary>
	/// Same prefix match as the string overload, then the remainder is parsed as a float.
	/// </summary>
	static bool GetCommandLine(string[] CommandLine,string _control,out float _outfloat)
	{
		foreach(string s in CommandLine)
		{
			if(s.StartsWith(_control) == true)
			{
				string sf1 = s.Remove(0,_control.Length);
				// Nothing after the flag, as with "-port" alone, or text that is not a number counts
				// as no flag.
				return float.TryParse(sf1, out _outfloat);
			}			
		}
		_outfloat = 0.0f;
		return false;
	}
	
	
	/// <summary>
	/// Only the first matching token is tried, so a failed parse does not go on to later tokens:
	/// ["memory", "-vx", "-v2"] returns false.
	/// </summary>
	static bool GetCommandLine(string[] CommandLine,string _control,out int _outint)
	{
		foreach(string s in CommandLine)
		{
			if(s.StartsWith(_control) == true)
			{
				string sf1 = s.Remove(0,_control.Length);
				// "-v" alone or "-vx" counts as no flag, so the command loads nothing.
				return int.TryParse(sf1, out _outint);
			}			
		}
		_outint = 0;
		return false;
	}
	
	/// <summary>
	/// The list is fixed text and is not built from the command methods.
	/// </summary>
	void commands(){
	
		Out(string.Empty);
		Out("Commands List.");
		Out("exit - exit console");
		Out("about - console information");
		Out("cls - clear screen");

		Out("seaside - start seaside");
		Out("paintbox -v[version] - start paint box");
		Out("jigsaw -v[version]  - start jigsaw");
		Out("spot -v[version]  - start spot difference");
		Out("memory -v[version]  - start memory");
		Out("mixpix -v[version]  - start mixpix");

	}
	/// <summary>
	/// The starting 1 is always replaced by the out argument, so without a valid -v flag nothing
	/// loads; "seaside -v2" loads scene "seaside2".
	/// </summary>
	void seaside (string[] CommandLine) {
		int version = 1;
		if(GetCommandLine(CommandLine,"-v",out version)){
			Out("Loading "+version);
			Application.LoadLevel("seaside"+version);
		}
	}

	void paintbox(string[] CommandLine){
		int version = 1;
		if(GetCommandLine(CommandLine,"-v",out version)){
			Out("Loading "+version);
			// Each command uses its own scene prefix and case, e.g. "paintbox -v3" loads "Paint3".
			Application.LoadLevel("Paint"+version);
		}

	}
	
	void jigsaw(string[] CommandLine){
		int version = 1;
		if(GetCommandLine(CommandLine,"-v",out version)){
			Out("Loading "+version);
			Application.LoadLevel("jigsaw"+version);
		}
		
	}
	
	void spot(string[] CommandLine){
		int version = 1;
		if(GetCommandLine(CommandLine,"-v",out version)){
			Out("Loading "+version);
			// "spot -v1" loads "SpotDifference1".
			Application.LoadLevel("SpotDifference"+version);
		}
		
	}	
	
	void memory(string[] CommandLine){
		int version = 1;
		if(GetCommandLine(CommandLine,"-v",out version)){
			Out("Loading "+version);
			Application.LoadLevel("Memory"+version);
		}
		
	}	

	void mixpix(string[] CommandLine){
		int version = 1;
		if(GetCommandLine(CommandLine,"-v",out version)){
			Out("Loading "+version);
			Application.LoadLevel("MixPix"+version);
		}
		
	}	
	
}
