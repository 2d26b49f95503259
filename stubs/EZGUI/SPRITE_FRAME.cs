// Stand-in for SpriteManager 2's SPRITE_FRAME: one frame's place in the atlas, in UV units.
using UnityEngine;

public struct SPRITE_FRAME
{
	public Rect uvs;
}
