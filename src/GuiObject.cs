/*
 * Wraps one GUI element, an optional GUIText and an optional PackedSprite, whose position, colour,
 * scale and rotation ease toward target values every frame. Set* methods snap a value by making
 * current equal target and setting its blend time to 1. SetTarget* methods change only the target
 * and reset the blend time to 0, so Update eases toward it. Positions are held as fractions of the
 * screen and turned into pixels each frame. Exit slides the element back to its first position,
 * then reports it dead to the GuiController by name. CheckTap and CheckCover hit-test the image's
 * pixel rectangle.
 */
using System;
using UnityEngine;

public class GuiObject : MonoBehaviour
{

    //Components
    public GUIText Text = null;
    public PackedSprite Image;
    private bool 		UsingImage = false;
    private bool 		UsingText = false;

    private bool 		ObjectActive = false;
    public string 		Name = "";
    private bool 		reset = false;						//resets on each restart
    /// <summary>
    /// Off-screen default, so the element shows nowhere useful until SetPos is called.
    /// </summary>
    private Vector3 	Pos = new Vector3(0, 10000, 10);		//editor pos
    /// <summary>
    /// Records the first position set after a Reset, which is where Exit sends the element.
    /// </summary>
    private Vector3 	ExitPos = new Vector3(0, 10000, 10);	//target exit pos
    private Vector3 	TargetPos = new Vector3(0, 10000, 10);	//target pos
    private float 		PosTime = 0;						//lerp speed
    /// <summary>
    /// While true, UpdatePositions deactivates the element and notifies the GuiController once the
    /// slide is almost done.
    /// </summary>
    private bool 		exiting = false;					//flag to tidy up when gone off screen

    //Colours
    private Color 		ImageColour = Color.white;
    private Color 		ImageTargetColour = Color.white;
    private float 		ImageColourTime = 0;
    private Color 		TextColour = Color.white;
    private Color 		TextTargetColour = Color.white;
    private float 		TextColourTime = 0;
    private Vector2 	TextOffsetPosition = new Vector2(0, 0);

    //Scales
    private Vector3 	ImageTargetScale = new Vector3(1.0f, 1.0f, 1.0f);
    private Vector3 	ImageScale = new Vector3(1.0f, 1.0f, 1.0f);
    private float 		ImageScaleTime = 0;

    //Rotations
    private float 		ImageTargetRotation = 0;
    private float 		ImageRotation = 0;
    private float 		ImageRotationTime = 0;
    
    private TextAnchor	ImageAnchor = TextAnchor.MiddleCenter;
    private Vector3		ImageOffset = new Vector3(0, 0, 0);

    /// <summary>
    /// When true, the blends use wall-clock time, so they keep moving while Time.timeScale is 0.
    /// </summary>
    private bool		UseRealTime = false;
    private float 		realDeltaTime = 0;
    private float 		lastRealTime = 0;

    private Camera		RenderCam;
    private bool		SetCamera = false;

    private float		width;
    private float		height;

    private float		MaterialWidth;
    private float		MaterialHeight;

    GuiController GC = null;

    void Awake()
    {
        // Needs a scene object tagged "GuiController" to report exits to.
        GameObject check = GameObject.FindWithTag("GuiController");
        GC = check.GetComponent<GuiController>();

        SetCamera = true;

        // The texture size is cached so SetImage can turn a frame's UV size into pixels.
        MaterialWidth = Image.gameObject.renderer.material.mainTexture.width;
        MaterialHeight = Image.gameObject.renderer.material.mainTexture.height;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void Init(Camera c)
    {
        // The camera is only stored here. Update hands it to the sprite on its next frame because
        // SetCamera is true.
        RenderCam = c;
        UsingImage = false;
        UsingText = false;
    }

    //This should be the same for ALL gui objects
    public void Reset()
    {
        // Setting reset makes the next SetPos also record the exit position.
        reset = true;
        Name = "";
        SetCamera = true;

        TargetPos = Pos = new Vector3(10000, 10000, 10000);
        ObjectActive = false;
        exiting = false;
        UpdateActive();

        ImageScale = ImageTargetScale = new Vector3(1.0f, 1.0f, 1.0f);
        ImageRotation = ImageTargetRotation = 0;

        TextTargetColour = TextColour = Color.white;
        // A blend time of 1 means the colour is already at its target, so nothing fades after a
        // reset.
        TextColourTime = 1.0f;

        TextOffsetPosition = new Vector2(0, 0);

        ImageTargetColour = ImageColour = Color.white;
        ImageColourTime = 1.0f;

        ImageAnchor = TextAnchor.MiddleCenter;

        UseRealTime = false;

    }

    //This should be the same for ALL gui objects
    void Update()
    {
        if (SetCamera == true)
        {
            SetCamera = false;

            Image.SetCamera(RenderCam);
        }

        // Real elapsed time is measured here on every frame, whether or not UseRealTime is set, so
        // it is correct when UseRealTime is switched on.
        realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
        lastRealTime = Time.realtimeSinceStartup;
        UpdatePositions();
        UpdateColour();
        UpdateScale();
        UpdateRotation();
    }

    //This should be the same for ALL gui objects
    void UpdatePositions()
    {
        //only update if active
        if (ObjectActive == false)
            return;

        //Flag us for reset
        if (exiting == true && PosTime >= 0.99f)
        {
            // PosTime grows by 0.5 per second, so this fires about two seconds after Exit. It also
            // fires again on later frames if the element is reactivated without a new Exit.
            GC.MessageFromObjectDead(Name);
            ObjectActive = false;
            UpdateActive();
        }

        float dt = Time.deltaTime;
        if (UseRealTime == true)  dt = realDeltaTime;

        // The blend factor rises from 0 to 1 while lerping from the current Pos, so the move
        // starts slowly and speeds up. After about two seconds the factor reaches 1 and Pos lands
        // exactly on TargetPos.
        PosTime = Mathf.Clamp01(PosTime + (dt * 0.5f));
        Pos = Vector3.Lerp(Pos, TargetPos, PosTime);

        Vector3 perfectPos = Pos;
        // Screen fractions become pixels. For example, 0.25 on a 480-wide screen is 120 pixels.
        perfectPos.x = perfectPos.x * Screen.width;
        perfectPos.y = perfectPos.y * Screen.height;

        if (UsingText == true)
        {
            Vector3 textOffset = new Vector3(TextOffsetPosition.x * Screen.width, TextOffsetPosition.y * Screen.height, 0);
            Text.pixelOffset = perfectPos + textOffset;
        }

        if(UsingImage == true)
            Image.transform.localPosition = perfectPos + ImageOffset;
    }

    //This should be the same for ALL gui objects
    void UpdateColour()
    {
        //only update if active
        if (ObjectActive == false)
            return;

        float dt = Time.deltaTime;
        if (UseRealTime == true)  dt = realDeltaTime;

        // Colours blend at 0.2 per second of factor, so a fade finishes after about five seconds.
        TextColourTime = Mathf.Clamp01(TextColourTime + (dt * 0.2f));
        TextColour = Color.Lerp(TextColour, TextTargetColour, TextColourTime);
        if (UsingText == true)
            Text.material.color = TextColour;

        ImageColourTime = Mathf.Clamp01(ImageColourTime + (dt * 0.2f));
        ImageColour = Color.Lerp(ImageColour, ImageTargetColour, ImageColourTime);
        if (UsingImage == true)
            Image.SetColor(ImageColour);
    }

    //This should be the same for ALL gui objects
    void UpdateScale()
    {
        float dt = Time.deltaTime;
        if (UseRealTime == true)  dt = realDeltaTime;
        // Scale and rotation blend at 0.1 per second, so they take about ten seconds to settle.
        // Unlike position and colour, they keep updating while the element is inactive.
        ImageScaleTime = Mathf.Clamp01(ImageScaleTime + dt * 0.1f);
        ImageScale = Vector3.Lerp(ImageScale, ImageTargetScale, ImageScaleTime);
        if (UsingImage == true)
            Image.transform.localScale = ImageScale;
    }

    //This should be the same for ALL gui objects
    void UpdateRotation()
    {
        float dt = Time.deltaTime;
        if (UseRealTime == true)  dt = realDeltaTime;
        ImageRotationTime = Mathf.Clamp01(ImageRotationTime + dt * 0.1f);
        // LerpAngle takes the shortest way round, so easing from 350 to 10 degrees passes through
        // 0.
        ImageRotation = Mathf.LerpAngle(ImageRotation, ImageTargetRotation, ImageRotationTime);
        if (UsingImage == true)
            Image.transform.localRotation = Quaternion.Euler(0, 0, ImageRotation);
    }

    //This should be the same for ALL gui objects
    void UpdateActive()
    {
        if (UsingText == true)
        {
            // A component that is not in use stays hidden even when the object is active.
            Text.enabled = ObjectActive;
        }
        else Text.enabled = false;

        if (UsingImage == true)
        {
            Image.Hide(!ObjectActive);
        }
        else Image.Hide(true);

    }

    public void ConsoleWrite()
    {
        Console.Out("GUI Object :" + Name);
    }

    //This should be the same for ALL gui objects
    public void SetName(string _name)
    {
        //reset before setting
        Reset();
        Name = _name;
    }

    //This should be the same for ALL gui objects
    public void SetActive(bool _active)
    {
        exiting = false;
        ObjectActive = _active;
        UpdateActive();
    }

    //This should be the same for ALL gui objects
    public void SetPos(Vector3 _pos)
    {
        // Jumps there at once with no easing.
        TargetPos = Pos = _pos;
        if (reset == true)
        {
            ExitPos = _pos;
            reset = false;
        }
    }

    //This should be the same for ALL gui objects
    public void SetTargetPos(Vector3 _pos)
    {
        TargetPos = _pos;
        PosTime = 0;
    }

    //This should be the same for ALL gui objects
    public void Exit()
    {
        exiting = true;
        TargetPos = ExitPos;
        PosTime = 0;
    }

    //This should be the same for ALL gui objects
    public void SetTextTargetColour(Color _col)
    {
        TextTargetColour = _col;
        TextColourTime = 0;
    }

    //This should be the same for ALL gui objects
    public void SetImageTargetColour(Color _col)
    {
        ImageTargetColour = _col;
        ImageColourTime = 0;
    }

    //This should be the same for ALL gui objects
    public void SetTextColour(Color _col)
    {
        TextTargetColour = TextColour = _col;
        TextColourTime = 1;
    }

    //This should be the same for ALL gui objects
    public void SetImageColour(Color _col)
    {
        ImageTargetColour = ImageColour = _col;
        ImageColourTime = 1;
    }

    public void SetImage(string _image)
    {
        // Frame 0's UV size times the cached texture size gives pixels. For example, a UV width of
        // 0.25 on a 512-wide texture gives 128.
        UVAnimation theAnim = Image.GetAnim(_image);
        SPRITE_FRAME theFrame = theAnim.GetFrame(0);

        width = theFrame.uvs.width * MaterialWidth;
        height = theFrame.uvs.height * MaterialHeight;

        // Turns off the sprite's own sizing so that the pixel size set here stays.
        Image.pixelPerfect = false;
        Image.autoResize = false;
        Image.PlayAnim(_image);
        Image.SetSize(width, height);
    }
	
    public void SetScale(float _scaleX, float _scaleY)
    {
        ImageScale = ImageTargetScale = new Vector3(_scaleX, _scaleY, 1.0f);
        ImageScaleTime = 1;
    }

    public void SetTargetScale(float _scaleX, float _scaleY)
    {
        ImageTargetScale = new Vector3(_scaleX, _scaleY, 1.0f);
        ImageScaleTime = 0;
    }

    public void SetRotation(float _rot)
    {
        ImageRotation = _rot;
        ImageTargetRotation = _rot;
        ImageRotationTime = 1;
    }

    public void SetTargetRotation(float _rot)
    {
        ImageTargetRotation = _rot;
        ImageRotationTime = 0;
    }

    public void SetText(string _text)
    {
        Text.text = _text;
    }

    public void TextActive(bool _active)
    {
        UsingText = _active;
        UpdateActive();
    }

    public void ImageActive(bool _active)
    {
        UsingImage = _active;
        UpdateActive();
    }

    public void SetImagePixelWH(float _w, float _h)
    {
        Image.SetSize(_w, _h);

        width = _w;
        height = _h;
    }

    public void SetImageAnchor(TextAnchor _anchor)
    {
        // The offset moves the image centre so that the chosen corner or edge sits at Pos. It uses
        // the width and height from SetImage or SetImagePixelWH, so call one of those first.
        ImageAnchor = _anchor;

        Vector2 pixelWH = new Vector2(width, height);
        switch (ImageAnchor)
        {
            case TextAnchor.LowerCenter: ImageOffset = new Vector3(0, pixelWH.y/2, 0); break;
            case TextAnchor.LowerLeft: ImageOffset = new Vector3(pixelWH.x/2, pixelWH.y/2, 0); break;
            case TextAnchor.LowerRight: ImageOffset = new Vector3(-(pixelWH.x/2), pixelWH.y/2, 0); break;
            case TextAnchor.MiddleCenter: ImageOffset = new Vector3(0, 0, 0); break;
            case TextAnchor.MiddleLeft: ImageOffset = new Vector3(pixelWH.x/2, 0, 0); break;
            case TextAnchor.MiddleRight: ImageOffset = new Vector3(-(pixelWH.x/2), 0, 0); break;
            case TextAnchor.UpperCenter: ImageOffset = new Vector3(0, -(pixelWH.y/2), 0); break;
            case TextAnchor.UpperLeft: ImageOffset = new Vector3(pixelWH.x/2, -(pixelWH.y/2), 0); break;
            case TextAnchor.UpperRight: ImageOffset = new Vector3(-(pixelWH.x/2), -(pixelWH.y/2), 0); break;
        }

        // The offset follows the target scale, not the current one, and is fixed when this method
        // runs. Scale changes made later do not move it.
        ImageOffset.x *= ImageTargetScale.x;
        ImageOffset.y *= ImageTargetScale.y;
    }

    public void TextAlign(TextAlignment _align, TextAnchor _anchor)
    {
        Text.anchor = _anchor;
        Text.alignment = _align;
    }

    public void SetFont(Font _font)
    {
        Text.font = _font;
    }

    public void SetUseRealTime(bool _UseRealTime)
    {
        UseRealTime = _UseRealTime;
    }

    public void SetTextOffset(Vector2 _TextOffsetPosition)
    {
        TextOffsetPosition = _TextOffsetPosition;
    }

    /// <summary>
    /// The rectangle is w by h pixels and centred on _pos. It is moved to its lower-left corner and
    /// tested for overlap with the image's unscaled pixel box.
    /// </summary>
    public bool CheckCover(Vector2 _pos, float _w, float _h)
    {
        if (UsingImage == false)
            return false;

        Vector2 pixelWH = new Vector2(width, height);
        Vector3 perfectPos = Pos;
        perfectPos.x *= Screen.width;
        perfectPos.y *= Screen.height;
        _pos.x -= _w / 2;
        _pos.y -= _h / 2;

        perfectPos += ImageOffset;

        perfectPos.x -= pixelWH.x / 2;
        perfectPos.y -= pixelWH.y / 2;

        // The image box has been moved to its lower-left corner, so these four tests reject any
        // rectangle that lies wholly to one side of it.
        if (_pos.x >= perfectPos.x + pixelWH.x) return false;
        if (_pos.x + _w < perfectPos.x) return false;

        if (_pos.y + _h < perfectPos.y) return false;
        if (_pos.y >= perfectPos.y + pixelWH.y) return false;

        return true;
    }

    public bool CheckTap(int x, int y)
    {
        if (UsingImage == false)
            return false;

        // Touch coordinates start at the lower-left of the screen. The image's localPosition is
        // measured from the screen centre, so the touch is shifted by half the screen first.
        x -= Screen.width / 2;  //screen point to camera point
        y -= Screen.height / 2;

        Vector3 perfectPos = Pos;
        perfectPos.x *= Screen.width;
        perfectPos.y *= Screen.height;
        perfectPos += ImageOffset;

        Vector2 pixelWH = new Vector2(width, height);
        // Unlike CheckCover, this test uses the current eased scale, so the tappable area grows
        // and shrinks with the image.
        pixelWH.x *= ImageScale.x;
        pixelWH.y *= ImageScale.y;

        perfectPos.x -= pixelWH.x / 2;
        perfectPos.y -= pixelWH.y / 2;

        // The left and bottom edges count as inside and the right and top edges do not, so two
        // boxes placed edge to edge never both match one tap.
        if (x < perfectPos.x) return false;
        if (x >= perfectPos.x + pixelWH.x) return false;

        if (y < perfectPos.y) return false;
        if (y >= perfectPos.y + pixelWH.y) return false;

        return true;
    }
}
