// Stand-in for SpriteManager 2's SpriteBase: knows which animation is current and on which frame.
using UnityEngine;

public class SpriteBase : SpriteRoot
{
	protected int curAnimIndex = -1;
	protected int curFrame = 0;

	public int CurAnimIndex
	{
		get { return curAnimIndex; }
	}
}
