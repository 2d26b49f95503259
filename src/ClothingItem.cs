using UnityEngine;

/// <summary>
/// One clothing picture (the sprite's animation of that name) with its lock, in the customize
/// lists and as an achievement's reward.
/// </summary>
public class ClothingItem : MonoBehaviour
{
	public PackedSprite itemSprite;
	public PackedSprite lockSprite;
	
	public void SetItem (string imageName, bool locked)
	{
		itemSprite.Hide(false);
		itemSprite.DoAnim(imageName);
		lockSprite.Hide(!locked);
	}
	
	public void SetColorAlpha (float alpha)
	{
		Color c = itemSprite.color;
		c.a = alpha;
		itemSprite.SetColor(c);
		
		c = lockSprite.color;
		c.a = alpha;
		lockSprite.SetColor(c);
	}
	
	/// <summary>
	/// The reward of an achievement: the clothing's picture, or none for "Nothing".
	/// </summary>
	public void SetTrophyItem (string clothingId)
	{
		lockSprite.Hide(true);
		itemSprite.Hide(clothingId == "Nothing");
		itemSprite.DoAnim(clothingId);
	}
}
