/*
 * Sweeps one level's preview camera back and forth between two positions and two look targets, and
 * tints its display material. SelectedIndexChange messages set RunSpeedWant to 1 for the matching
 * LevelNumber and 0 otherwise. Update eases RunSpeed toward that, and once both fall to 0.1 or
 * below the camera is switched off until wanted again.
 */
using UnityEngine;

public class SelectLevelCamera : MonoBehaviour
{
	public int LevelNumber; 
    public Transform Pos1;
	public Transform Pos2;
	public Transform Tar1;
	public Transform Tar2;

	public Material DisplayMaterial;
	Color CurrentColor = new Color(0.7f,0.7f,0.7f,1);
	Color CurrentColorWant = new Color(0.7f,0.7f,0.7f,1);

	float PingPong;
	Camera MyCamera;

	float MyTime;
	bool Running;
	float RunSpeed;
	public float RunSpeedWant;

    // Use this for initialization
    void Awake()
    {
        MyCamera = gameObject.camera;

		RunSpeed = 0.11f;
		RunSpeedWant = 1;

		Running = true;

		Messenger<int>.AddListener("SelectedIndexChange", new Callback<int>(SelectedIndexChange));

		CurrentColor = Color.black;
    }

	void OnDisable()
	{
		Messenger<int>.RemoveListener("SelectedIndexChange", new Callback<int>(SelectedIndexChange));
	}

	void SelectedIndexChange(int index)
	{
		if (index == LevelNumber)
		{
			RunSpeedWant = 1;
		}
		else
		{
			RunSpeedWant = 0;
		}
	}

    // Update is called once per frame
    void Update()
    {
		if (Running)
		{
			// At full speed MyTime grows 0.4 per second, so one sweep from Pos1 to Pos2 takes 2.5
			// seconds before PingPong turns it back.
			MyTime += Time.deltaTime * 0.4f * RunSpeed;
			
			PingPong = Mathf.PingPong(MyTime,1);
			
			MyCamera.transform.position = Vector3.Lerp(Pos1.position,Pos2.position,PingPong);
			
			Vector3 LookAtVector = Vector3.Lerp(Tar1.position,Tar2.position,PingPong);
			
			MyCamera.transform.LookAt(LookAtVector);
		}
		
		RunSpeed = Mathf.Lerp(RunSpeed, RunSpeedWant, Time.deltaTime);
		
		if (RunSpeed > 0.1f || RunSpeedWant > 0.1f)
		{
			if (!Running)
			{
				Running = true;
                MyCamera.enabled = true;
			}
		}
		else
		{
			if (Running)
			{
				Running = false;
				RunSpeed = 0;
                MyCamera.enabled = false;
			}
		}

		// The selected preview eases toward grey 0.7 and others toward 0.15; CurrentColor starts
		// black, so the display fades in.
		if (RunSpeedWant >= 1)
			CurrentColorWant = new Color(0.7f,0.7f,0.7f,1);
		else
			CurrentColorWant = new Color(0.15f,0.15f,0.15f,1);


		CurrentColor = Color.Lerp(CurrentColor,CurrentColorWant,Time.deltaTime);
		
		DisplayMaterial.color = CurrentColor;

    }
}
