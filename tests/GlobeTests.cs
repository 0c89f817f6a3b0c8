/*
 * Drives the globe screen through its arrow buttons and checks that the shown city, country, flag
 * and star follow an index that wraps over three cities in two countries. START is then expected
 * to show the loading screen, store the picked index in the GameManager and, one frame later, load
 * Level1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GlobeTests : World
{
	/// <summary>
	/// Presses the named ETCButton, holds it for three frames, releases it and runs one more frame
	/// so the release is seen before the next tap.
	/// </summary>
	static void Tap(string button)
	{
		var b = GameObject.Find(button).GetComponent<ETCButton>();
		b.Press();
		Host.Frames(3);   // held: one step a press
		b.Release();
		Host.Frame();
	}

	[Fact]
	public void the_globe_cycles_through_the_cities_and_starts_the_picked_level()
	{
		var gm = Scenes.Boot();
		gm.lvl[1] = 300;
		var flag = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		pays_camera pc = null;
		Host.AddScene("Level1", () => { });
		Host.Build(() =>
		{
			var fr = Make<Pays>("France");
			fr.flag = flag;
			var pe = Make<Pays>("Peru");
			// France lists Paris then Lyon, and Peru only Lima, which gives the index order of the
			// cities array below.
			fr.obj_city = new() { Host.Child(fr.gameObject, "Paris").transform, Host.Child(fr.gameObject, "Lyon").transform };
			pe.obj_city = new() { Host.Child(pe.gameObject, "Lima").transform };
			pc = Make<pays_camera>("globe");
			pc.txt_city = Make<Text>("city");
			pc.txt_pays = Make<Text>("pays");
			pc.txt_gold = Make<Text>("gold");
			pc.flag = Make<Image>("flag");
			pc.Star = new GameObject("star");
			pc.Loading = new GameObject("loading");
			pc.Loading.SetActive(false);
			pc.fake_flag = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			foreach (var n in new[] { "droite", "gauche", "START" }) Make<ETCButton>(n);
		});
		Host.Frames(2);
		var cities = new[] { "Paris", "Lyon", "Lima" };
		int at = pc.select;
		foreach (var (button, step) in new[] { ("droite", 1), ("droite", 1), ("droite", 1), ("gauche", -1), ("gauche", -1), ("gauche", -1) })
		{
			Tap(button);
			// Adding 3 keeps a left step from going negative: from 0, gauche gives (0 - 1 + 3) % 3
			// = 2, which is Lima.
			at = (at + step + 3) % 3;
			Assert.Equal(cities[at], pc.txt_city.text);
			Assert.Equal(at == 2 ? "Peru" : "France", pc.txt_pays.text);
			Assert.Same(at == 2 ? pc.fake_flag : flag, pc.flag.sprite);
			Assert.Equal(at == 1, pc.Star.activeSelf);
		}
		Assert.Equal("10000", pc.txt_gold.text);
		GameObject.Find("START").GetComponent<ETCButton>().Press();
		Host.Frame();
		Assert.True(pc.Loading.activeSelf);
		Assert.Equal(at, gm.inlevel);
		Host.Frame();
		Assert.Equal("Level1", Application.loadedLevelName);
	}
}
