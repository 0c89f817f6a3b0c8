/*
 * Tests the in-app store and interstitial ads through the plug-in classes, whose static call list
 * and delegates World resets before each test. BootStore turns inapp on in the prefab, boots it
 * and runs four frames before checking that the store is initialised. The ad test builds a level
 * and an inventory and counts the "ShowInterstitialAd" calls as time passes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreAndAdsTests : World
{
	static GameManager BootStore()
	{
		var prefab = Scenes.GameManagerPrefab();
		prefab.GetComponent<GameManager>().inapp = true;
		var gm = Scenes.Boot(prefab);
		Host.Frames(4);
		return gm;
	}

	[Fact]
	public void the_store_owns_nothing_so_Menu_offers_it_and_an_unpaid_purchase_unlocks_nothing()
	{
		var gm = BootStore();
		Menu menu = null;
		// The in-app button starts hidden, so being active after a frame shows that Menu offered
		// it.
		Host.Build(() => { menu = Make<Menu>(); menu.bt_inapp = new GameObject("inapp"); menu.bt_inapp.SetActive(false); });
		Host.Frame();
		Assert.True(gm._isInited);
		Assert.True(menu.bt_inapp.activeSelf);

		// Verbose logging makes the failure message print so Printed captures it.
		Debug.verbose = true;
		Assert.Contains("Product Purchase Failed", Printed(() => { menu.Buy_all(); Host.Frames(3); }));
		// Three owned items are the index 0 entries from the prefab; money stays unchanged.
		Assert.Equal(3, gm.car.Concat(gm.perso).Concat(gm.weapon).Count(s => s.igot));
		Assert.Equal(10000, gm.money);
	}

	[Fact]
	public void a_paid_result_owns_every_item_sets_the_money_and_saves()
	{
		var gm = BootStore();
		// Response code 0 with the "new.all" SKU is what a completed purchase delivers.
		AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(0, "paid", new GooglePurchaseTemplate { SKU = "new.all" }));
		Assert.True(gm.car.Concat(gm.perso).Concat(gm.weapon).All(s => s.igot));
		Assert.Equal(999999, gm.money);
		Assert.Equal(999999, ES2.Load<int>("money"));
		Assert.True(ES2.Load<bool>("1igotweapon"));
	}

	[Fact]
	public void levels_and_the_inventory_load_ads_and_an_ending_shows_one_at_most_once_a_minute()
	{
		Scenes.Boot();
		var end = Host.Prefab("Canvas_end");
		end.AddComponent<Ending>().fin_score = Host.Child(end, "score", typeof(Text)).GetComponent<Text>();
		Host.AddResource("Canvas_end", end);
		Host.Build(() =>
		{
			Make<Camera>("cam").tag = "MainCamera";
			Make<easy>();
			var inv = new GameObject("invo", typeof(RectTransform)).AddComponent<invo>();
			// One DropZone serves all four zone fields.
			inv.zone_hand = inv.zone_stuff = inv.craft2 = inv.craft3 = Make<DropZone>();
			inv.zone_all = new DropZone[0];
			inv.Panel_base_menu = inv.Panel_all_menu = new GameObject[0];
			inv.txt_money = Make<Text>();
		});
		var ads = AndroidAdMobController.calls;
		ads.Clear();
		Host.Frame();
		invo.me.TryOpen();
		// The level and the inventory each request one ad load.
		Assert.Equal(new[] { "LoadInterstitialAd", "LoadInterstitialAd" }, ads);

		int Shown() => ads.Count(c => c == "ShowInterstitialAd");
		// Resetting isfinish lets finish run again on the same level.
		int End(float wait) { easy.me.isfinish = false; easy.me.finish(); Host.Seconds(wait); return Shown(); }
		Assert.Equal(1, End(1));
		Assert.Equal(1, End(57));   // shown about 0.5 s after a finish, so re-armed 60 s after that
		Assert.False(GameManager.me.pub_ready);
		Host.Seconds(3);
		// Ready again about 61 seconds after the first show at roughly 0.5 seconds.
		Assert.True(GameManager.me.pub_ready);
		Assert.Equal(2, End(1));
		invo.me.tryquit();
		// Quitting the inventory shows the third ad.
		Assert.Equal(3, Shown());
	}
}
