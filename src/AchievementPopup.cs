/*
 * Shows an achievement card that slides in, waits, slides back out, then destroys itself. Start
 * chooses the start and end positions, and SetMessage fills the two text meshes and the item.
 * Update uses the static Latch so that only one popup runs its animation at a time. The coroutine
 * drives both iTween moves and broadcasts the "AchievementPopupOff" message before the object is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class AchievementPopup : MonoBehaviour {

    public TextMesh tmesh;
    public TextMesh tmesh2;
    public ClothingItem Item;

    private bool Done = false;

    //lerp values
    public Vector3 StartPosition = new Vector3(1, 0.01f, 0);
      public Vector3 EndPosition = new Vector3(0.51f, 0.01f, 0);
    public float OnTime = 1.0f;
    public float PauseTime = 1.5f;
    public float OffTime = 1.0f;

    void Start()
    {
        // The popup is kept across scene loads so its slide and its destroy step can still finish
        // after a level change.
        DontDestroyOnLoad(this);
        Messenger.Broadcast("AchievementPopupOn");

        //left scene design
        if (GameObject.Find("GameManager") == null)
        {
            //adjust for aspects
            StartPosition.x *= (float)Screen.width / 480;
            StartPosition.y *= (float)Screen.height / 320;

            EndPosition.x *= (float)Screen.width / 480;
            EndPosition.y *= (float)Screen.height / 320;

            transform.position = StartPosition;
        }
        else
        {
            EndPosition = transform.position;
            StartPosition = EndPosition;

            //Relative positioning below the animation screen
            StartPosition.x -= 6.0f;
            transform.localPosition = StartPosition;
        }
    }

    public void SetMessage(string m, string d, string item)
    {
        tmesh.text = m.ToUpper();
        tmesh2.text = d.ToUpper();
        Item.SetTrophyItem(item);
    }

    IEnumerator WaitAndReturn(float _pause, float _fadeoff)
    {
        // Holds the card off screen for one second before it starts to slide in.
        yield return new WaitForSeconds(1);
        
        //LERP TO MID
        Hashtable ht = new Hashtable();
        ht.Add("position", EndPosition);
        ht.Add("time", OnTime);
        ht.Add("ignoretimescale", true);
        iTween.MoveTo(gameObject, ht);

        yield return new WaitForSeconds(_pause);

        //LERP OFF SCREEN
         Hashtable ht2 = new Hashtable();
        ht2.Add("position", StartPosition);
        ht2.Add("time", _fadeoff);
      
        ht2.Add("ignoretimescale", true);
        iTween.MoveTo(gameObject, ht2);
        iTween.MoveTo(gameObject, ht2);

        yield return new WaitForSeconds(_fadeoff);
        Messenger.Broadcast("AchievementPopupOff");
        Destroy(gameObject);
        Latch = false;
    }

    public static bool Latch = false;
    public void SwipeAway()
    {
         //LERP OFF SCREEN
         Hashtable ht = new Hashtable();
        ht.Add("position", StartPosition);
        ht.Add("time", 1);
      
        ht.Add("ignoretimescale", true);
        iTween.MoveTo(gameObject, ht);
    }

	// Update is called once per frame
	void Update () 
	{
        if (Done == true) return;
        
        // Latch is static and shared by all popups. A popup that appears while another holds the
        // latch keeps polling here until the latch is cleared, and only then starts its own
        // animation.
        if (Latch == false)
        {
            Latch = true;
            Done = true;
            StartCoroutine(WaitAndReturn(PauseTime, OffTime));
        }
    }
}
