/*
 * Achievements menu. It builds a vertical column of text rows, one per achievement, tracks which
 * row is centred as SelectedIndex, and shows that achievement's points, text and reward in a side
 * panel. Touch messages drive the scrolling: a drag on the left part of the screen moves the
 * target WantY, and release snaps it to the selected row. Update eases CurrentY toward the target,
 * derives the selection from it, and restyles the rows. When the selection changes, the panel
 * slides out and BounceBack refills it and slides it back. Stop unsubscribes, fades out, and
 * destroys the object two seconds later.
 */
using UnityEngine;
using Scoreloop.CoreSocial.SC_Core;
using Scoreloop.CoreSocial.SC_Unity3d.Framework.Controllers;
using System.Collections;

public class Trophy : MonoBehaviour
{
    /// <summary>
    /// Mod is the spacing between rows. WantY is the scroll target and CurrentY is the eased value
    /// that actually positions Handle.
    /// </summary>
    public float MinY, MaxY, Mod, WantY, CurrentY;
    public Transform Handle;
    public int SelectedIndex, OldSelectedIndex;
    public GameObject LeftGrid;
    public float OffsetY;
    public TextMesh[] Achievements;
    public float SlideXLimit;
    public float Alpha;
    public Transform CameraTarget, CameraPosition;
    public GameObject TextPrefab;
    public Transform PanelHandle;
    public TextMesh PanelPoints, PanelText;
    public TextMesh AchievementPoints;
    public TextMesh pointsText;
    public TextMesh rewardText;
    public ClothingItem PanelReward;
    public PackedSprite grayOverlay;
    public float StageTextSizeX = 4, StageTextSizeY = 4;
    public float StageOnX = 962, StageOffX = 2000;
    public float AlphaWant = 1;
    private GuiController GC;
    private FrontendController FE;
    private Vector2 FirstTouch;
    private int Finger;
    private float XRatio, YRatio, BestRatio;
    public float OffsetX;
    public bool Exiting = false;

    #region MonoBehaviour Methods

    void Awake()
    {
        FlurryBinding.logEvent("Entered Achievements menu");

        GameObject tempGO = GameObject.FindWithTag("GuiController");
        GC = tempGO.GetComponent(typeof(GuiController)) as GuiController;
        FE = FrontendController.instance;
        Messenger<TouchInformation>.AddListener("TouchTap", TouchTap);
        Messenger<TouchInformation>.AddListener("TouchHeld", TouchHeld);
        Messenger<TouchInformation>.AddListener("TouchRelease", TouchRelease);

        // Ratios compare the screen with a 480×320 reference. BestRatio takes the smaller one so
        // that x offsets and text sizes scale uniformly.
        YRatio = Screen.height / 320f;
        XRatio = Screen.width / 480f;

        BestRatio = XRatio;

        if (YRatio < XRatio)
        {
            BestRatio = YRatio;
        }

        pointsText.text = LanguageManager.instance.GetTranslatedString("MenuTexts","points").ToUpper();
        rewardText.text = LanguageManager.instance.GetTranslatedString("MenuTexts","reward").ToUpper();

        Achievements = new TextMesh[GameCenterInterface.instance.GetNumAchievements()];

        Finger = -1;

        WantY = MinY;
        CurrentY = MinY;
        SelectedIndex = 0;
        // Scales the row spacing to the screen once, here. For example, Mod 30 on a 640-pixel-high
        // screen becomes 60, and with ten achievements MaxY is 540.
        Mod *= YRatio;
        MaxY = Mod * (Achievements.Length - 1);

        int AchievementPointsInt = 0;
        for (int i = 0; i < Achievements.Length; i++)
        {
            GameObject TT = (GameObject)Instantiate(TextPrefab);
            TT.transform.parent = Handle;

            _Achievement currentA = GameCenterInterface.instance.GetAchievements(false, i);

            // Incomplete achievements hide the sprite under the row's text. Only completed ones
            // add to the points total.
            if (!currentA._completed)
            {
                PackedSprite tempPS = TT.GetComponentInChildren<PackedSprite>();
                tempPS.Hide(true);
            }
            else
            {
                AchievementPointsInt += currentA._points;
            }

            Achievements[i] = (TextMesh)TT.GetComponent(typeof(TextMesh));
            Achievements[i].text = currentA._name.ToUpper();

            Vector3 position = Achievements[i].transform.localPosition;
            position.x += OffsetX;
            position.x *= BestRatio;
            // Rows are laid out downward, one Mod apart. Raising Handle by CurrentY brings row i
            // into the selection band.
            position.y = -(Mod * i);
            Achievements[i].transform.localPosition = position;
        }
        AchievementPoints.text = AchievementPointsInt.ToString();

        // Fills the panel for the initial selection, index 0.
        BounceBack();


        FE.SetCameraPos(CameraPosition.position);
        FE.SetCameraTarget(CameraTarget.position);
    }

    void Stop()
    {
        // Exiting makes each touch handler and BounceBack return immediately. AlphaWant 0 fades
        // the rows out through Update.
        AlphaWant = 0;
        Exiting = true;

        iTween.MoveTo(LeftGrid, new Vector3(LeftGrid.transform.position.x - 1000, LeftGrid.transform.position.y, LeftGrid.transform.position.z), 1.0f);
        Messenger<TouchInformation>.RemoveListener("TouchTap", TouchTap);
        Messenger<TouchInformation>.RemoveListener("TouchHeld", TouchHeld);
        Messenger<TouchInformation>.RemoveListener("TouchRelease", TouchRelease);
        FE.SetCameraPos();
        FE.SetCameraTarget();
        // A negative target scrolls the list away. Because BounceBack returns while Exiting is
        // set, the negative selection this produces is never looked up.
        WantY = -300 * BestRatio;
        gameObject.BroadcastMessage("FadeOffText");

        // The delay gives the fade and the one-second tweens time to run before the object is
        // destroyed.
        StartCoroutine("WaitAndFade");
    }

    IEnumerator WaitAndFade()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }

    void OnDisable()
    {

    }

    #endregion

    #region Touch

    void TouchTap(TouchInformation TI)
    {
        if (Exiting == true)
        {
            return;
        }
        CheckHit(TI, FE.GuiCamera);

        // A tap both hit-tests and starts drag tracking for that finger. Only this finger's held
        // and release events are then handled.
        Finger = TI.TouchNumber;
        FirstTouch = TI.Position;
    }

    void TouchHeld(TouchInformation TI)
    {
        if (Exiting == true)
        {
            return;
        }
        if (Finger == TI.TouchNumber)
        {
            // The delta is measured from the previous held event, because FirstTouch is updated
            // below, so each movement is added only once.
            Vector2 TouchDif = ((TI.Position - FirstTouch) * 1f);

            // Only drags left of SlideXLimit scroll the list, but the clamp below runs for every
            // held event of the tracked finger.
            if (TI.Position.x < SlideXLimit * XRatio)
            {
                WantY += TouchDif.y;
            }

            WantY = Mathf.Clamp(WantY, MinY, MaxY);

            FirstTouch = TI.Position;
        }
    }

    void TouchRelease(TouchInformation TI)
    {

        if (Exiting == true)
        {
            return;
        }
        if (Finger == TI.TouchNumber)
        {
            Finger = -1;
            // Snaps the target to the selected row. For example, MinY 0, Mod 60 and index 3 give
            // 180.
            WantY = MinY + (SelectedIndex * Mod);
        }
    }

    void CheckHit(TouchInformation TI, Camera cam)
    {
        if (Exiting == true)
        {
            return;
        }
        Ray TouchRay = cam.ScreenPointToRay(TI.Position);
        Debug.DrawRay(TouchRay.origin, TouchRay.direction * 200, Color.yellow);

        RaycastHit HI;

        // The hit object's name builds the method name, so an object named "Back" calls TapBack on
        // this object.
        if (Physics.SphereCast(TouchRay, 0.1f, out HI, 200))
        {
            gameObject.SendMessage("Tap" + HI.transform.gameObject.name, SendMessageOptions.DontRequireReceiver);
        }
    }

    #endregion

    void BounceBack()
    {
        if (Exiting == true)
        {
            return;
        }

        _Achievement currentA = GameCenterInterface.instance.GetAchievements(false, SelectedIndex);

        PanelPoints.text = currentA._points.ToString();
        PanelText.text = StringUtil.lineWrap(currentA._CompletedText, 30, false);

        // Writes the replacement into the achievement object itself, not only into the panel.
        if (currentA._ClothingID == string.Empty)
        {
            currentA._ClothingID = "Nothing";
        }

        PanelReward.SetTrophyItem(currentA._ClothingID);
        // Completed achievements hide the gray overlay and the lock sprite, and incomplete ones
        // show both.
        grayOverlay.Hide(currentA._completed);
        PanelReward.lockSprite.Hide(currentA._completed);
        iTween.MoveTo(PanelHandle.gameObject, new Vector3(9 * XRatio, 0, 0), 0.25f);
    }

    void Update()
    {
        // Lerp with a deltaTime-scaled factor gives an exponential ease. Scrolling follows faster,
        // with factor 10, while a finger is down and slower, with factor 4, when settling.
        Alpha = Mathf.Lerp(Alpha, AlphaWant, Time.deltaTime * 2);
        if (Finger == -1)
        {
            CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime * 4);
        }
        else
        {
            CurrentY = Mathf.Lerp(CurrentY, WantY, Time.deltaTime * 10);
        }
        Handle.localPosition = new Vector3(-12, CurrentY + OffsetY, 0);

        // Adding half a row before truncating picks the nearest row. For example, with MinY 0 and
        // Mod 60, CurrentY 100 gives 130 / 60 ≈ 2.17, so row 2.
        float offset = CurrentY + (Mod / 2f) - MinY;

        offset = offset / Mod;
        OldSelectedIndex = SelectedIndex;
        SelectedIndex = (int)offset;

        // Each change slides the panel off-screen and queues a BounceBack half a second later.
        // Fast scrolling can queue several of them.
        if (OldSelectedIndex != SelectedIndex)
        {
            iTween.MoveTo(PanelHandle.gameObject, new Vector3(500 * BestRatio, 0, 0), 0.5f);
            Invoke("BounceBack", 0.5f);
        }

        foreach (TextMesh t in Achievements)
        {
            // cY is a row's world-space vertical distance from OffsetY, capped at 99·YRatio. Rows
            // within 10·YRatio are drawn 1.6 times larger.
            float cY = Mathf.Abs(t.gameObject.transform.position.y - OffsetY);

            cY = Mathf.Clamp(cY, 0, 99 * YRatio);
            if (cY < 10 * YRatio)
            {
                t.transform.localScale = new Vector3(StageTextSizeX * (1.6f * BestRatio), StageTextSizeY * (1.6f * BestRatio), 1);
            }
            else
            {
                t.transform.localScale = new Vector3(StageTextSizeX * (1f * BestRatio), StageTextSizeY * (1f * BestRatio), 1);
            }

            // Normalises the distance to the range 0 to 0.99. For example, with YRatio 1, a row 50
            // units away gets alpha 0.5 × Alpha, and the farthest rows keep 0.01 × Alpha.
            cY /= 100f * YRatio;

            t.renderer.material.color = new Color(1, 1, 1, (1 - cY) * Alpha);
        }
    }

    public void TapBack()
    {
        // Called through the "Tap" + name dispatch in CheckHit. It asks an ancestor to switch to
        // the main menu.
        gameObject.SendMessageUpwards("ChangeScreen", FrontendController.Screens.MainMenu, SendMessageOptions.DontRequireReceiver);
        FrontendController.instance.AudioExitMenu();
    }

    public void SetSelectedIndex(int index)
    {
        // Sets only the scroll target, without clamping. SelectedIndex follows once Update eases
        // CurrentY there.
        WantY = MinY + (index * Mod);
    }
}
