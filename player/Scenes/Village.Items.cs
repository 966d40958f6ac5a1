// Village scene, items part: ItemUpgradeManager, PowerUpManager, GuardianManager, MoveManager and the rows of the
// item, power-up, guardian, level-up and mission popups, with their Inspector values (jobs.md B.10).
using System.Reflection;
using UnityEngine;

public static partial class SceneTable
{
	static partial void VillageItems()
	{
		// The navigation object must already be built by the village scene, or GetComponent is
		// called on null. Get finds it even while inactive.
		NavigationManager nav = Get("NavigationManager").GetComponent<NavigationManager>();

		ItemUpgradeManager items = Add<ItemUpgradeManager>(Obj("ItemUpgradeManager"));
		items.autoRubyReward = Prefab("autoRubyReward", "reward_ruby");
		Add<RewardRuby>(items.autoRubyReward);
		// The auto-item sliders and sprites are created as children through ItemsKids.
		ItemsKids(items, "autoSpawnSprite autoEvolutionSprite autoSpawnSlider autoEvolutionSlider autoRubySlider");
		Add<PowerUpManager>(Obj("PowerUpManager"));
		GuardianManager guard = Add<GuardianManager>(Obj("GuardianManager"));
		guard.callEffect = Prefab("callEffect", "CallBgEffect");
		guard.bigGuardianAnim = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			// Seven big guardians, bigGuardian1..7, all share the tag big_guardian.
			guard.bigGuardianAnim[i] = Prefab("bigGuardian" + (i + 1), "big_guardian");
			Add<Animator>(guard.bigGuardianAnim[i]);
			Add<GuardianControl>(guard.bigGuardianAnim[i]);
		}
		ItemsKids(Add<MoveManager>(Obj("MoveManager")), "iconMoveController iconSprite iconConditionLabel");

		// Rows are numbered 1..7 in this order. Only "cooltime" at index 1 holds a float; the
		// first four rows cost gold and the last three cost ruby.
		string[] names = { "amount", "cooltime", "count", "levelup", "autospawn", "autoevolution", "autoruby" };
		for (int i = 0; i < 7; i++)
		{
			ItemListItems it = Add<ItemListItems>(Obj("itemList_" + names[i], nav.popUpItems));
			it.itemListNum = i + 1;
			it.itemListName = names[i];
			it.itemNumDataType = i == 1 ? "float" : "int";
			it.purchsePointType = i < 4 ? "gold" : "ruby";
			ItemsKids(it, "itemNameLabel itemMentLabel costTypeIcon beforePurchase itemInfo purchaseBtObject maxLevelInfo " +
				"maxLevelInfoLabel nowNumLabel upgradeNumLabel upgradeCostLabel");
		}
		// The move item is bought once for 5000 gold; its bought state goes under the name
		// moveItemActivate.
		ItemListItems_Once once = Add<ItemListItems_Once>(Obj("itemList_move", nav.popUpItems));
		once.itemPriceNum = 5000;
		once.purchsePointType = "gold";
		once.activateDataName = "moveItemActivate";
		ItemsKids(once, "purchaseBt purchasedLabel priceLabel");

		names = new string[] { "weapon", "armor", "boot", "shield", "ring", "arrow", "gold" };
		for (int i = 0; i < 7; i++)
		{
			// Power-up rows 1..7 all hold ints; weapon, armor, boot and shield cost gold, and
			// ring, arrow and gold cost ruby.
			PowerUpItemList p = Add<PowerUpItemList>(Obj("powerUpList_" + names[i], nav.popUpPowerUp));
			p.powerUpListNum = i + 1;
			p.powerUpListName = names[i];
			p.powerUpNumDataType = "int";
			p.purchsePointType = i < 4 ? "gold" : "ruby";
			ItemsKids(p, "powerupListIcon powerupListName powerupListInfo costTypeIcon beforePurchase itemInfo purchaseBtObject " +
				"maxLevelInfo maxLevelInfoLabel nowNumLabel upgradeNumLabel upgradeCostLabel");
		}

		// Pop_Guardian is inside the guardian popup, so its OnEnable finds the rows (tag guardian_list) when it opens.
		GuardianPopUp pop = Add<GuardianPopUp>(Obj("Pop_Guardian", nav.popUpGuardian));
		pop.messagePopUp = nav.messageGuardian;
		pop.detailPopUp = nav.detailGuardian;
		pop.calledGuardianInfo = Obj("calledGuardianInfo", nav.detailGuardian, false);
		pop.detailGuardianName = Label("detailGuardianName", nav.detailGuardian);
		pop.detailGuardianInfo = Label("detailGuardianInfo", nav.detailGuardian);
		for (int i = 1; i <= 7; i++)
		{
			// The guardian rows are active children of Pop_Guardian and carry the tag
			// guardian_list.
			GuardianListItem g = Add<GuardianListItem>(Obj("guardianList_" + i, pop.gameObject, true, "guardian_list"));
			g.guardianListNum = i;
			ItemsKids(g, "guardianSprite guardianNameLabel guardianInfoLabel nowNumLabel upgradeNumLabel nowLevelLabel " +
				"maxLevelInfo maxLevelInfoLabel beforePurchase itemInfo");
		}

		for (int i = 1; i <= 50; i++)
		{
			// Fifty level-up rows, with heroIdNum 1..50.
			LevelupListItem l = Add<LevelupListItem>(Obj("levelupList_" + i, nav.popUpLevelUp));
			l.heroIdNum = i;
			ItemsKids(l, "heroSprite pointSprite heroNameLabel heroLevelLabel statAttackLabel statEnergyLabel statSpeedLabel " +
				"btLevelUp pointForPurchaseLabel");
		}

		// One row per seeded mission: name, ruby reward, how much the target grows after a claim.
		string[] missions = { "evolution 50 5", "spawn 30 50", "dungeonPlay 30 3", "dungeonClear 50 10", "bossKill 100 1",
			"guardianCall 100 1" };
		foreach (string m in missions)
		{
			// "spawn 30 50" gives missionName spawn, a reward of 30 ruby and a target growth of
			// 50; the reward label then shows "30".
			string[] v = m.Split(' ');
			MissionItemList mi = Add<MissionItemList>(Obj("missionList_" + v[0], nav.popUpMission));
			mi.missionName = v[0];
			mi.rewardNumSet = int.Parse(v[1]);
			mi.addNumber = int.Parse(v[2]);
			ItemsKids(mi, "missionSlider missionCounter rewardRubyNumLabel bt_rewardOn bt_rewardOff");
			// The label and button exist only after ItemsKids, so these two lines must follow it.
			mi.rewardRubyNumLabel.text = v[1];
			// The claim button starts hidden.
			mi.bt_rewardOn.SetActive(false);
		}
	}

	// Gives each named field of c a child object of its own name: the object itself, or its component of the field's type.
	static void ItemsKids(Component c, string fields)
	{
		// Each name must be a public field of c, or fi is null and the call throws. A GameObject
		// field gets the child itself; any other field type gets a new component of that type on
		// the child, such as a UILabel for a label field.
		foreach (string f in fields.Split(' '))
		{
			FieldInfo fi = c.GetType().GetField(f);
			GameObject child = Obj(f, c.gameObject);
			fi.SetValue(c, fi.FieldType == typeof(GameObject) ? child : (object)child.AddComponent(fi.FieldType));
		}
	}
}
