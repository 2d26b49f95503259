// Stand-in for SpriteManager 2's AutoSpriteBase: plays UV animations by index or name over game time.
using UnityEngine;

public class AutoSpriteBase : SpriteBase
{
	// Filled by the host; an animation's index in this array is its index for DoAnim/PlayAnim.
	public UVAnimation[] animations = new UVAnimation[0];

	protected bool animating = false;
	protected float frameTimer = 0f;

	public UVAnimation GetAnim(string name)
	{
		int i = IndexOf(name);
		return i < 0 ? null : animations[i];
	}

	public void DoAnim(int index)
	{
		PlayAnim(index);
	}

	public void DoAnim(string name)
	{
		PlayAnim(IndexOf(name));
	}

	public void PlayAnim(string name)
	{
		PlayAnim(IndexOf(name));
	}

	public void PlayAnim(int index)
	{
		if (animations == null || index < 0 || index >= animations.Length || animations[index] == null)
			return;
		curAnimIndex = index;
		curFrame = 0;
		frameTimer = 0f;
		animating = true;
	}

	public void UnpauseAnim()
	{
		if (curAnimIndex >= 0)
			animating = true;
	}

	protected virtual void Update()
	{
		if (!animating)
			return;
		UVAnimation anim = (animations != null && curAnimIndex < animations.Length) ? animations[curAnimIndex] : null;
		int count = anim == null ? 0 : anim.GetFrameCount();
		if (count <= 1 || anim.framerate <= 0f)
		{
			animating = false;
			return;
		}
		float frameTime = 1f / anim.framerate;
		frameTimer += Time.deltaTime;
		while (frameTimer >= frameTime && animating)
		{
			frameTimer -= frameTime;
			curFrame++;
			if (curFrame >= count)
			{
				if (anim.loop)
					curFrame = 0;
				else
				{
					curFrame = count - 1;
					animating = false;
				}
			}
		}
	}

	// -1 when no animation has that name.
	int IndexOf(string name)
	{
		if (animations != null)
		{
			for (int i = 0; i < animations.Length; i++)
			{
				if (animations[i] != null && animations[i].name == name)
					return i;
			}
		}
		return -1;
	}
}
