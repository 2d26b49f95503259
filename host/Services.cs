// The game's services in every scene after the intro (the objects the scripts find by name), and the placeholder prefabs of the achievement popups.
using UnityEngine;

public static class Services
{
	/// <summary>
	/// Interface and LevelManager stay through loads (DontDestroyOnLoad), so they are made once; SongManager and
	/// LanguageManager are the scene's own. LanguageManager wakes before LevelManager, which reads its tables.
	/// </summary>
	public static void Make()
	{
		Scenes.Make("Interface", typeof(Interface));
		Scenes.Make("SongManager", typeof(SongManager));
		Scenes.Make("LanguageManager", typeof(LanguageManager));
		Scenes.Make("LevelManager", typeof(LevelManager));
	}

	/// <summary>The popup GameCenterInterface shows in the menus and its twin in the match: two texts and the reward.</summary>
	public static Object Prefab(string path)
	{
		if (path != "AchievementPopup" && path != "InGameAchievementPopup") return null;
		return Engine.MakePrefab(() =>
		{
			GameObject go = Scenes.Make(path, typeof(AchievementPopup));
			go.tag = "AchievementPopup";
			var popup = go.GetComponent<AchievementPopup>();
			popup.tmesh = Scenes.Make(path + "/Name", typeof(TextMesh)).GetComponent<TextMesh>();
			popup.tmesh2 = Scenes.Make(path + "/Text", typeof(TextMesh)).GetComponent<TextMesh>();
			popup.Item = Scenes.Make(path + "/Reward", typeof(ClothingItem)).GetComponent<ClothingItem>();
			popup.Item.itemSprite = Scenes.Make(path + "/Reward/Image", typeof(PackedSprite)).GetComponent<PackedSprite>();
			popup.Item.lockSprite = Scenes.Make(path + "/Reward/Lock", typeof(PackedSprite)).GetComponent<PackedSprite>();
			return go;
		});
	}
}
