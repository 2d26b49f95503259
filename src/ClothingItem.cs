using UnityEngine;

/// <summary>
/// A wardrobe item on screen: its picture (the animation of itemSprite named after the item's
/// image) with a lock over it.
/// </summary>
public class ClothingItem : MonoBehaviour {

	public PackedSprite itemSprite;
	public PackedSprite lockSprite;

	public void SetItem(string imageName, bool locked) {
		itemSprite.PlayAnim(imageName);
		lockSprite.Hide(!locked);
	}

	/// <summary>
	/// The reward of an achievement ("Nothing" has a blank picture); the caller shows the lock
	/// again when the achievement is not gained.
	/// </summary>
	public void SetTrophyItem(string clothingId) {
		SetItem(clothingId, false);
	}

	public void SetColorAlpha(float alpha) {
		itemSprite.SetColor(new Color(1, 1, 1, alpha));
		lockSprite.SetColor(new Color(1, 1, 1, alpha));
	}
}
