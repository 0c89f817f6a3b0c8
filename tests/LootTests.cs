/*
 * Checks the loot items made by Generation and how GenerationGameMan fills the GameManager slots.
 */
using System.Collections.Generic;
using System.Linq;
using Lexic;
using UnityEngine;
using Xunit;

public class LootTests : World
{
	[Fact]
	public void Generation_makes_7_tiers_per_sprite_priced_named_ranked_and_ilvl_rising_every_10()
	{
		var spr = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
		Generation g = null;
		Host.Build(() =>
		{
			g = Make<Generation>();
			(g.spr, g.obj, g.base_name, g.evry10, g.base_agi, g.bonus_agi, g.boost_def) = (spr, Host.Prefab("loot", typeof(Loot)), "Axe", 1, 5, 2, true);
			g.lvl = new[] { invo.rare.Noobs, invo.rare.Commun, invo.rare.Rare, invo.rare.Epic, invo.rare.Legendary, invo.rare.Star, invo.rare.Star };
			g.namegen = Enumerable.Range(0, 7).Select(i => Make<NameGenerator>()).ToArray();
		});
		Host.Frame();

		var items = Object.FindObjectsOfType<Loot>().OrderBy(l => l.id).ToList();
		Assert.Equal(Enumerable.Range(0, 21), items.Select(l => l.id));
		foreach (var l in items)
		{
			// j is the tier (three sprites give three ids per tier), a is 7, and m is the price
			// factor recovered from cost. For id 4, j = 1, so cost must equal 11 m + 1 with m in
			// 42..56.
			int id = l.id, j = id / 3, a = 7, m = (l.cost - j) / (a + id);
			Assert.Equal(g.lvl[j], l.rare);
			// ilvl rises by one every ten ids: ids 0..9 have ilvl 1, 10..19 have ilvl 2, and 20
			// has ilvl 3.
			Assert.Equal(1 + id / 10, l.ilvl);
			Assert.Same(spr[id % 3], l.icon);
			Assert.NotEmpty(l.rname);
			Assert.Equal(id + "Axe" + l.rname, l.name);
			Assert.InRange(m, 42, 56);
			Assert.Equal((a + id) * m + j, l.cost);
			Assert.Equal((int)(a * m * 0.9f), l.sell);
			// Attack is either 7 or, with the rare bonus, 7 + (int)(7 * 0.3f) + j, which is 9 + j.
			Assert.Contains(l.atk, new[] { a, a + (int)(a * 0.3f) + j });
			// boost_def: def is id + Random.Range(id / 2, id), raised by the rare bonus on a roll of 91..99
			Assert.Contains(l.def, Enumerable.Range(id + id / 2, id - id / 2 + 1).SelectMany(d => new[] { d, d + (int)(d * 0.3f) + j }));
		}
		Assert.True(items.Select(l => l.rname).Distinct().Count() > 15);
	}

	[Fact]
	public void GenerationGameMan_puts_its_prefabs_into_the_GameManager_slots()
	{
		var gm = Scenes.Boot();
		var old = gm.weapon[1].iam = Host.Prefab("old");
		var p = Enumerable.Range(0, 6).Select(i => Host.Prefab("p" + i)).ToList();
		Host.Build(() =>
		{
			var s = Make<GenerationGameMan>();
			(s.Perso, s.Weapon, s.objiam, s.objiampresent) = (true, true, new List<GameObject> { p[0], null, p[2] }, p.Skip(3).ToList());
			var c = Make<GenerationGameMan>();
			(c.Car, c.objiam, c.objiampresent) = (true, p.Take(2).ToList(), p.Take(2).ToList());
		});
		Host.Frame();

		Assert.Equal(3, gm.perso.Count);
		Assert.Equal(new[] { p[0], null, p[2] }, gm.perso.Select(s => s.iam));
		Assert.Equal(p.Skip(3), gm.weapon.Select(s => s.iampresent));
		Assert.Same(old, gm.weapon[1].iam);
		Assert.Equal(p.Take(2), gm.car.Select(s => s.iam));
	}
}
