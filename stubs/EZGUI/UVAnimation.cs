// Stand-in for SpriteManager 2's UVAnimation: a named list of atlas frames with a frame rate.

public class UVAnimation
{
	public string name = "";
	public SPRITE_FRAME[] frames = new SPRITE_FRAME[0];
	public float framerate = 15f;
	public bool loop = false;

	public SPRITE_FRAME GetFrame(int frame)
	{
		return frames[frame];
	}

	public int GetFrameCount()
	{
		return frames == null ? 0 : frames.Length;
	}
}
