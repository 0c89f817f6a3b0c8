/*
 * Tests trading, equipping and crafting by dragging item cards between DropZones, and Draggable's
 * reorder rule. Inv.Boot sets the held cards (bag, then equipped), Inv.Build constructs the
 * inventory, and Inv.Drag moves a card as a drop would. Money, stats and zone contents are checked
 * after each move.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TradeTests : World
{
	[Fact]
	public void dragging_cards_buys_sells_and_equips_within_money_and_room()
	{
		// Equipped card 2 gives atk 2, def 4, mtk 6, the same pattern as card 5 giving 5, 10, 15
		// later.
		var gm = Inv.Boot(new[] { 4, 5 }, new[] { 2 });
		gm.money = 1000;
		var v = Inv.Build();
		Host.Seconds(0.2f);
		Assert.Equal((2, 4, 6), (v.atk, v.def, v.mtk));
		v.Create_card(new List<int> { 6, 25 }, v.pshop.transform);
		v.Open_shop();
		Host.Frame();

		var shop = v.pshop.GetComponent<DropZone>();
		var dear = Inv.Card(shop, 25);
		Inv.Drag(dear, v.zone_hand);
		// Card 25 costs more than the 1000 held, so it stays in the shop.
		Assert.Same(shop.transform, dear.transform.parent);
		Inv.Drag(Inv.Card(shop, 6), v.zone_hand);
		Assert.Equal(400, v.money);
		Inv.Drag(Inv.Card(v.zone_hand, 4), shop);
		// From 1000, buying card 6 leaves 400 and selling card 4 adds 40.
		Assert.Equal(440, v.money);
		Assert.Equal("440", v.txt_money.text);
		Assert.Equal(new[] { "5L5", "6L6" }, Inv.Names(v.zone_hand));
		Assert.Equal(new[] { "25L25" }, Inv.Names(shop));
		Assert.Equal(264, ((RectTransform)v.zone_hand.transform).sizeDelta.x);

		v.Open_stuff();
		Inv.Drag(Inv.Card(v.zone_stuff, 2), v.zone_hand);
		Assert.Equal((0, 0, 0), (v.atk, v.def, v.mtk));
		Inv.Drag(Inv.Card(v.zone_hand, 5), v.zone_stuff);
		// Equipment holds one card here, so card 6 is refused and stays in the hand.
		Inv.Drag(Inv.Card(v.zone_hand, 6), v.zone_stuff);
		Assert.Equal(new[] { "2L2", "6L6" }, Inv.Names(v.zone_hand));
		Assert.Equal(new[] { "5L5" }, Inv.Names(v.zone_stuff));
		Assert.Equal("Atk: 5     Def: 10     Pow: 15", v.txt_info.text);

		var card = Inv.Card(v.zone_hand, 6);
		// Far off screen, the card's image and name are expected to hide after a frame.
		card.transform.position = new Vector3(1500, 0, 0);
		Host.Frame();
		Assert.False(card.img.enabled || card.txtname.enabled);
	}

	[Fact]
	public void two_cards_in_the_craft_slots_make_the_result_and_taking_it_uses_them_up()
	{
		var gm = Inv.Boot(new[] { 10, 13, 2 });
		var v = Inv.Build();
		v.Boost_ilvl_On_Craft = true;
		Host.Seconds(0.2f);
		v.Open_craft();
		Host.Frame();

		Inv.Drag(Inv.Card(v.zone_hand, 10), v.craft2);
		// One craft slot alone makes no result.
		Assert.Equal(0, v.result.transform.childCount);
		Inv.Drag(Inv.Card(v.zone_hand, 13), v.craft3);
		Inv.Drag(Inv.Card(v.zone_hand, 2), v.zone_hand);
		var made = v.result.GetComponentInChildren<Item>();
		Assert.Equal(14, made.loot.id);

		// Pressing the result takes it into the hand, uses up both inputs and, with
		// Boost_ilvl_On_Craft, raises ilvl to 1.
		made.OnPointerDown(new PointerEventData(null));
		Host.Frame();
		Assert.Same(v.zone_hand.transform, made.transform.parent);
		Assert.Equal(0, v.craft2.transform.childCount + v.craft3.transform.childCount);
		Assert.Equal(1, gm.ilvl);
	}

	[Fact]
	public void Draggable_moves_a_card_before_the_first_card_right_of_where_it_is_dropped()
	{
		Transform row = null;
		Host.Build(() =>
		{
			row = Host.Child(new GameObject("list", typeof(RectTransform)), "row", typeof(RectTransform)).transform;
			foreach (var n in "abc")
				Host.Child(row.gameObject, n + "", typeof(RectTransform), typeof(Draggable), typeof(LayoutElement), typeof(CanvasGroup))
					.transform.position = new Vector3(100 * (n - 'a'), 0, 0);
		});
		var a = row.GetChild(0).GetComponent<Draggable>();
		// The cards sit at x 0, 100 and 200, so a drop at 150 places a before c, the first card to
		// the right.
		var e = new PointerEventData(null) { position = new Vector2(150, 0) };
		a.OnBeginDrag(e);
		a.OnDrag(e);
		Assert.Same(row.parent, a.transform.parent);
		// During the drag the card moves under the row's parent and stops blocking raycasts so
		// drop targets underneath receive the pointer.
		Assert.False(a.GetComponent<CanvasGroup>().blocksRaycasts);
		a.OnEndDrag(e);
		Host.Frame();
		Assert.Equal(new[] { "b", "a", "c" }, Inv.Names(row));
		Assert.True(a.GetComponent<CanvasGroup>().blocksRaycasts);
	}
}
