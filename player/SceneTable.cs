// The scene table: stands in for the Unity scene files (objects, scripts and Inspector values of each scene).
using UnityEngine;

public static partial class SceneTable
{
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "Intro": Intro(); break;
			case "Village": Village(); break;
			case "Battle": Battle(); break;
			case "Dungeon": Dungeon(); break;
			case "Defense": Defense(); break;
			case "Pvp": Pvp(); break;
			case "PvpBattle": PvpBattle(); break;
		}
	}

	static partial void Battle();
	static partial void Dungeon();
	static partial void Defense();
	static partial void Pvp();
	static partial void PvpBattle();

	// The singletons that live through every scene (jobs.md B.0), in their wake order.
	public static void BuildPersistent()
	{
		EngineHost.BeginSceneBuild();
		Add<StatController>(Obj("StatController"));
		GameObject sound = Obj("SoundManager");
		Add<AudioSource>(sound);
		Add<SoundManager>(sound).mainBgmClip = new AudioClip[] { new AudioClip(), new AudioClip() };
		Add<StageInfoManager>(Obj("StageInfoManager"));
		Add<MissionManager>(Obj("MissionManager"));
		Add<HeroInfoManager>(Obj("HeroInfoManager"));
		Add<CoinManager>(Obj("CoinManager"));
		Add<CsvLoader>(Obj("CsvLoader"));
		EngineHost.EndSceneBuild();
	}

	public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	public static GameObject Prefab(string name, string tag = null)
	{
		GameObject go = EngineHost.NewPrefab(name);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel l = Add<UILabel>(Obj(name, parent));
		l.text = text;
		return l;
	}

	// A scene object by name, active or not: parts hang their rows under the shared popups with it.
	public static GameObject Get(string name)
	{
		return EngineHost.FindAny(name);
	}
}
