/*
 * Tests saving: values written by saveProgress must all come back on the next boot, a boot with no
 * save keeps the prefab values, and a Sprite must round trip through ES2Writer and ES2Reader. Snap
 * flattens the GameManager's saved fields into one comparable string.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : World
{
	/// <summary>
	/// Joins any sequence with commas, including nested joined strings.
	/// </summary>
	static string J(System.Collections.IEnumerable l) => string.Join(",", l.Cast<object>());

	/// <summary>
	/// Each Stuff prints as a tuple, so all six of its values take part in the comparison.
	/// </summary>
	static string Snap(GameManager g) => J(new object[] { J(g.lvl), J(g.lvl_star), g.score, g.money, g.incar, g.inperso, g.inweapon, g.pow,
		J(g.custom_skin), g.last_time_played.Ticks, g.ilvl, g.atk, g.def, g.mtk, J(g.item_bag), J(g.item_stuff), g.fakeloot,
		J(g.car.Concat(g.perso).Concat(g.weapon).Select(s => (s.igot, s.atk, s.def, s.speed, s.level, s.nitro))) });

	[Fact]
	public void the_next_start_loads_every_saved_value_and_without_a_save_keeps_the_prefab()
	{
		var prefab = Scenes.GameManagerPrefab();
		prefab.GetComponent<GameManager>().money = 1234;
		var gm = Scenes.Boot(prefab);
		Assert.Equal(1234, gm.money);

		gm.lvl[2] = 50; gm.lvl_star[2] = 3; gm.score = 9; gm.money = 777; gm.incar = gm.inperso = gm.inweapon = 1; gm.pow = 5;
		gm.custom_skin.AddRange(new[] { 2, 3 }); gm.ilvl = 12; gm.atk = 4; gm.def = 6; gm.mtk = 8;
		gm.item_bag.AddRange(new[] { 1, 2 }); gm.item_stuff.Add(3); gm.fakeloot = 2;
		int k = 0;
		// k runs from 1 to 30 over the six Stuff, so every value differs: car[0] gets atk 1 to
		// nitro 5 and car[1] starts at 6.
		foreach (var s in gm.car.Concat(gm.perso).Concat(gm.weapon)) { s.igot = true; s.atk = ++k; s.def = ++k; s.speed = ++k; s.level = ++k; s.nitro = ++k; }
		gm.saveProgress();
		var saved = Snap(gm);

		// Reset clears the objects, but persistentDataPath was set once in the constructor, so the
		// next boot reads this save.
		Host.Reset();
		Assert.Equal(saved, Snap(Scenes.Boot()));
	}

	[Fact]
	public void a_sprite_goes_through_the_type_table_and_reads_back_equal()
	{
		Make<ES2Init>();
		var tex = new Texture2D(8, 8);
		tex.SetPixel(1, 0, Color.red);
		var sprite = Sprite.Create(tex, new Rect(0, 0, 8, 8), new Vector2(0.25f, 0.75f), 4);
		sprite.name = "hero";
		var stream = new MemoryStream();
		new ES2Writer(stream).Write(sprite);
		// Rewinds so the reader starts at the written bytes.
		stream.Position = 0;
		var back = new ES2Reader(stream).Read<Sprite>();
		Assert.Equal((sprite.rect, sprite.pivot, 4f, "hero", Color.red), (back.rect, back.pivot, back.pixelsPerUnit, back.name, back.texture.GetPixel(1, 0)));
	}
}
