/*
 * Shows four splash textures in turn on the attached GUITexture, each scaled to fit the screen
 * with its proportions kept and centred, then loads scene 2. Awake gathers the textures and
 * precomputes each inset; the Wait coroutine, started from Start, swaps them every three seconds.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {
	public Rect[] insets;
	public Texture[] splashes;
	public Texture Splash0, Splash1, Splash2, Splash3;
	
	
	void Awake(){
		insets = new Rect[4];
		splashes = new Texture[4];
		
		splashes[0] = Splash0;
		splashes[1] = Splash1;
		splashes[2] = Splash2;
		splashes[3] = Splash3;
		
		float aspectratio = (float)Screen.width / (float)Screen.height;
	
		for(int x=0;x<4;x++){
		float wmod = (float)splashes[x].width/(float)Screen.width;
		float hmod = (float)splashes[x].height/(float)Screen.height;
		
			// The larger ratio marks the limiting axis: a 2048x1024 splash on a 1024x768 screen
			// gives wmod 2, so it becomes 1024x512 at y -256, centred vertically.
			if(wmod > hmod){
			insets[x] = new Rect(-Screen.width/2,-Screen.height/2+(Screen.height-(splashes[x].height/wmod))/2,Screen.width,splashes[x].height/wmod);
			}else{
			insets[x] = new Rect(-Screen.width/2+(Screen.width-(splashes[x].width/hmod))/2,-Screen.height/2,splashes[x].width/hmod,Screen.height);
			}
		}
		guiTexture.pixelInset = new Rect(-(Screen.width/2)/(1f/aspectratio),-Screen.height/2,Screen.width,Screen.height);
	
		
	}
	void Start () {
		StartCoroutine("Wait");
	}
	
	IEnumerator Wait(){
		int i=0;
			while(i<splashes.Length){
				guiTexture.texture = splashes[i];
				guiTexture.pixelInset = insets[i];
				
				iTween.ColorTo(this.gameObject,Color.gray,1f);
				
			yield return new WaitForSeconds(3f);
			i ++;
			}
			Application.LoadLevel(2);
	}

}
