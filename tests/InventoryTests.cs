/*
 * Builds the inventory screen in code and exercises opening and its panel switches, loot drops
 * into the bag, saving on leave, and a loot critter dragged by touch. Inv.Boot seeds the
 * GameManager's bag and equipment ids. Inv.Build wires invo to its card prefab, Loot prefabs,
 * zones and panels. Inv.Drag replays a drag onto a zone. Results are read back through the card
 * names in each zone and through the GameManager lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The inventory as its scene holds it: invo under a canvas with its panels and zones, the card
// prefab "carte" whose Item points at its own child texts and images, 30 Loot prefabs in invo.all
// (loot i: cost 100 i, sell 10 i, atk i, def 2 i, mtk 3 i).
static class Inv
{
	public static GameManager Boot(int[] bag = null, int[] stuff = null)
	{
		var gm = Scenes.Boot();
		gm.item_bag.AddRange(bag ?? new int[0]);
		gm.item_stuff.AddRange(stuff ?? new int[0]);
		return gm;
	}

	public static invo Build(bool autoOpen = true)
	{
		var carte = Host.Prefab("carte", typeof(RectTransform), typeof(Item), typeof(LayoutElement), typeof(CanvasGroup));
		var it = carte.GetComponent<Item>();
		// Each call adds a new child to the card, so the five texts and six images are separate
		// objects, assigned in tuple order.
		Text T() => Host.Child(carte, "t", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		Image I() => Host.Child(carte, "i", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		(it.txtname, it.txtatk, it.txtdef, it.txtmtk, it.txtpri) = (T(), T(), T(), T(), T());
		(it.img, it.imgatk, it.imgdef, it.imgmtk, it.imgpri, it.imgback) = (I(), I(), I(), I(), I(), I());
		invo v = null;
		Host.Build(() =>
		{
			var go = Host.Child(new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)), "invo", typeof(RectTransform), typeof(invo), typeof(AudioSource));
			// Panels go under invo unless a parent is given. Zones become children of the panel
			// they belong to and carry a card limit.
			GameObject P(string n, GameObject p = null) => Host.Child(p ?? go, n, typeof(RectTransform));
			DropZone Z(GameObject p, int max) { var z = P("zone", p).AddComponent<DropZone>(); z.maxcount = max; return z; }
			v = go.GetComponent<invo>();
			v.auto_open = autoOpen;
			v.carte = carte;
			v.all = Enumerable.Range(0, 30).Select(i =>
			{
				var l = Host.Prefab("L" + i, typeof(Loot)).GetComponent<Loot>();
				(l.id, l.rname, l.cost, l.sell, l.atk, l.def, l.mtk) = (i, "L" + i, 100 * i, 10 * i, i, 2 * i, 3 * i);
				return l.gameObject;
			}).ToList();
			v.type = Enumerable.Range(0, 4).Select(i => new Sprite()).ToList();
			v.color = new Color[6];
			v.fake_occlusion = new Vector2(1000, -1000);
			v.son_drop = v.son_craft = v.son_change_menu = v.son_buy = v.son_sell = go.GetComponent<AudioSource>();
			v.ploot = P("bag");
			v.mstuff = P("stuff");
			v.mcraft = P("craft");
			v.mshop = P("shop");
			// The hand holds at most 100 cards, the size the full-bag test fills up to.
			v.zone_hand = Z(v.ploot, 100);
			v.zone_hand.Fixsize = true;
			v.zone_stuff = Z(v.ploot, 1);   // the equipment shows beside the bag
			v.zone_stuff.typ = invo.imake.stuff;
			(v.craft2, v.craft3, v.result) = (Z(v.mcraft, 1), Z(v.mcraft, 1), Z(v.mcraft, 1));
			v.result.result_craft = true;
			var shop = Z(v.mshop, 10);
			shop.shop = true;
			v.pshop = shop.gameObject;
			v.zone_all = new[] { v.zone_hand, v.zone_stuff, v.craft2, v.craft3, v.result, shop };
			v.Panel_base_menu = new[] { v.ploot };
			v.Panel_all_menu = new[] { v.mstuff, v.mcraft, v.mshop };
			v.menu = v.Panel_all_menu.ToList();
			v.Panel_loot = P("loot");
			v.Panel_loot.SetActive(false);
			v.minfo = P("info");
			v.txt_info = v.minfo.AddComponent<Text>();
			v.txt_money = P("money").AddComponent<Text>();
		});
		return v;
	}

	public static string[] Names(Component zone) { return zone.transform.Cast<Transform>().Select(t => t.name).ToArray(); }
	public static Item Card(Component zone, int id) { return zone.GetComponentsInChildren<Item>().First(c => c.loot.id == id); }

	// What the EventSystem calls while a card is dragged onto a zone and released there.
	public static void Drag(Item card, DropZone to)
	{
		// One event object is reused for the whole gesture: begin, drag, enter the target, drag
		// again over it, drop, then end. One frame then runs.
		var e = new PointerEventData(null) { pointerDrag = card.gameObject };
		card.OnBeginDrag(e);
		card.OnDrag(e);
		to.OnPointerEnter(e);
		card.OnDrag(e);
		to.OnDrop(e);
		card.OnEndDrag(e);
		Host.Frame();
	}
}

public class InventoryTests : World
{
	[Fact]
	public void opening_hands_out_pending_drops_makes_the_cards_and_switches_panels()
	{
		// Two pending drops (fakeloot 2) are expected to be handed out when StartInvo opens the
		// bag 0.2 s in, taking the bag from two ids to four.
		var gm = Inv.Boot(new[] { 3, 5 }, new[] { 7 });
		gm.fakeloot = 2;
		gm.ilvl = 10;
		var v = Inv.Build(false);
		v.shop_open = v.Loot_Direct = true;
		Host.Build(() => new GameObject("start").AddComponent<StartInvo>());
		Host.Seconds(0.2f);

		Assert.Equal(0, gm.fakeloot);
		Assert.Equal(4, gm.item_bag.Count);
		// Card names are the id followed by L and the id, for example 3L3, in bag order.
		Assert.Equal(gm.item_bag.Select(i => i + "L" + i), Inv.Names(v.zone_hand));
		v.drop_loot();   // open: the drop gets its card at once
		Assert.Equal(5, gm.item_bag.Count);
		Assert.Equal(gm.item_bag.Select(i => i + "L" + i), Inv.Names(v.zone_hand));
		Assert.Equal(new[] { "7L7" }, Inv.Names(v.zone_stuff));
		// With shop_open set, the shop zone is expected to hold three cards.
		Assert.Equal(3, v.pshop.transform.childCount);
		Assert.True(v.ploot.activeSelf);
		Assert.Equal("L3", Inv.Card(v.zone_hand, 3).txtname.text);
		Assert.False(v.mcraft.activeSelf);

		v.Open_craft();
		Assert.True(v.mcraft.activeSelf);
		Assert.Equal(invo.imake.craft, v.make);
		v.Open_shop();
		Assert.True(v.mshop.activeSelf && !v.mcraft.activeSelf);
		// A second Open_shop closes the shop again, and Open_Hand likewise hides the open bag
		// panel.
		v.Open_shop();
		Assert.False(v.mshop.activeSelf);
		v.Open_Hand();
		Assert.False(v.ploot.activeSelf);
		v.Info("full");
		Assert.True(v.minfo.activeSelf);
		Assert.Equal("full", v.txt_info.text);
		v.Close_Bag();
		Assert.False(v.gameObject.activeSelf);
	}

	[Fact]
	public void a_drop_adds_an_id_near_ilvl_and_shows_its_picture_for_1_5_s_unless_the_bag_is_full()
	{
		var gm = Inv.Boot();
		gm.ilvl = 15;
		var v = Inv.Build();
		Host.Seconds(0.2f);
		v.drop_loot();
		Host.Frame();

		// With ilvl 15 the new id must lie between 5 and 24.
		Assert.InRange(gm.item_bag.Single(), 5, 24);
		var pic = v.Panel_loot.GetComponentInChildren<Item>();
		Assert.True(pic.only_img);
		Assert.Equal(gm.item_bag[0], pic.loot.id);
		// The picture card is expected to be destroyed after 1.5 s, so Unity's null check on it
		// turns true, and the loot panel is expected hidden.
		Host.Seconds(1.5f);
		Assert.True(pic == null);
		Assert.False(v.Panel_loot.activeSelf);

		// Ninety-nine more ids make 100, the hand's limit. After that, neither drop_loot nor
		// drop_this_loot adds an id or shows the panel.
		gm.item_bag.AddRange(new int[99]);
		v.drop_loot();
		v.drop_this_loot(4);
		Assert.Equal(100, gm.item_bag.Count);
		Assert.False(v.Panel_loot.activeSelf);
	}

	[Fact]
	public void leaving_writes_the_cards_money_and_stats_saves_and_loads_Earth()
	{
		Host.AddScene("Earth", () => { });
		var gm = Inv.Boot(new[] { 1, 2 }, new[] { 3 });
		(gm.atk, gm.def, gm.mtk) = (3, 6, 9);
		var v = Inv.Build(false);
		Host.Build(() => new GameObject("start").AddComponent<StartInvo>());
		Host.Seconds(0.2f);
		v.Open_craft();
		Host.Frame();
		// Card 1 moves from the hand to the first craft slot before leaving. It is still expected
		// in the saved bag, after card 2.
		Inv.Drag(Inv.Card(v.zone_hand, 1), v.craft2);
		v.money = 77;
		v.tryquit();

		Assert.Equal(new[] { 2, 1 }, gm.item_bag);
		Assert.Equal(new[] { 3 }, gm.item_stuff);
		// tryquit is expected to copy invo's money and the stats into the GameManager and save
		// them. The values are read back with ES2 under the keys item_bag and money.
		Assert.Equal((77, 3, 6, 9), (gm.money, gm.atk, gm.def, gm.mtk));
		Assert.Equal(new[] { 2, 1 }, ES2.LoadList<int>("item_bag"));
		Assert.Equal(77, ES2.Load<int>("money"));
		Host.Frame();
		Assert.Equal("Earth", Application.loadedLevelName);
		Assert.Same(gm, GameManager.me);
	}

	[Fact]
	public void a_loot_critter_picked_by_touch_follows_the_hit_inside_ZONE_and_released_goes_to_the_bag()
	{
		var gm = Inv.Boot();
		Inv.Build();
		PlayerLoot critter = null;
		easy level = null;
		Host.Build(() =>
		{
			// The camera sits 10 back from the origin facing +z. It looks past the critter toward
			// the ground on layer 8 at z 5, the layer that layer_ground selects.
			new GameObject("cam", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 0, -10);
			var ground = new GameObject("ground", typeof(BoxCollider)) { layer = 8 };
			(ground.transform.position, ground.GetComponent<BoxCollider>().size) = (new Vector3(0, 0, 5), new Vector3(99, 99, 1));
			new GameObject("ZONE", typeof(PolygonCollider2D)).GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-2, -2), new Vector2(2, 2) };
			new GameObject("spawn") { tag = "Respawn" };
			level = Make<easy>();
			level.layer_ground = 1 << 8;
			var use = Make<Use>();
			use.lvl_up_ilvl = 1;
			critter = Make<PlayerLoot>();
			critter.gameObject.AddComponent<BoxCollider>();
			(critter.iam, critter.speed, critter.use) = (6, 1, use);
		});
		Host.Seconds(1.1f);

		// A touch at screen point (640, 360) is expected to pick the critter. Holding at (1280,
		// 360) moves it right, where it stops at x 2, the largest x among the ZONE points.
		EasyTouch.Touch(new Vector2(640, 360));
		Assert.Same(critter.gameObject, level.PickObj);
		EasyTouch.Hold(new Vector2(1280, 360));
		Host.Frame();
		Assert.Equal(new Vector3(2, 0, 0), critter.transform.position);

		EasyTouch.Release(new Vector2(1280, 360));
		Host.Frame();
		// Once released, the critter is destroyed, its iam 6 goes into the bag, and Use's
		// lvl_up_ilvl of 1 is expected as the new ilvl.
		Assert.True(critter == null);
		Assert.Equal(new[] { 6 }, gm.item_bag);
		Assert.Equal(1, gm.ilvl);
	}
}
