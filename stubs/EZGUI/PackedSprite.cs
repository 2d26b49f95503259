// Stand-in for SpriteManager 2's PackedSprite: a sprite whose frames come from a packed atlas.

public class PackedSprite : AutoSpriteBase
{
}
