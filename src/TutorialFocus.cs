using UnityEngine;

/// <summary>
/// Holds the pad and keyboard hints of the tutorial walkthrough: the object tagged
/// "PKWalkthrough" and its "Left" and "Right" hints. It finds them while they are still active,
/// then hides them until the walkthrough shows them.
/// </summary>
public class TutorialFocus : MonoBehaviour
{
	public static GameObject pkWalkthrough;
	public static GameObject pkLeft;
	public static GameObject pkRight;
	
	void Awake()
	{
		// WalkThroughTutorial copies these in its own Awake, which comes later, when the
		// GameManager starts the walkthrough.
		pkWalkthrough = GameObject.FindGameObjectWithTag("PKWalkthrough");
		pkLeft = pkWalkthrough.transform.FindChild("Left").gameObject;
		pkRight = pkWalkthrough.transform.FindChild("Right").gameObject;
		
		pkWalkthrough.SetActiveRecursively(false);
	}
}
