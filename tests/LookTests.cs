/*
 * Checks that fast_button wires the look screen, that Use objects hit by a touch toggle the masks
 * under Root and set the weight slider, and that the buy buttons reset the masks and cycle the
 * materials.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LookTests : World
{
	[Fact]
	public void fast_button_wires_the_look_screen_and_Use_puts_on_masks_and_weight()
	{
		var gm = Scenes.Boot();
		fast_button fb = null;
		GameObject root = null;
		Material[] mat = { new Material(), new Material() };
		Host.Build(() =>
		{
			Arena.Level();
			Make<ChangeLook>().mat = mat;
			root = new GameObject("Root", typeof(MeshRenderer));
			for (int i = 0; i < 3; i++) Host.Child(root, "mask" + i, typeof(MeshRenderer));
			fb = Make<fast_button>();
			fb.root = root;
			fb.buymask = Make<Button>("buymask");
			fb.buycolor = Make<Button>("buycolor");
			fb.slid = Make<Slider>();
			fb.slid.maxValue = 10;
		});
		System.Action<int, int> use = (skin, weight) =>
		{
			var u = Make<Use>();
			u.SkinMe = skin;
			u.weight = weight;
			u.SendMessage("hitme");   // a touch on it, as easy sends
			Host.Frame();
		};
		// Reads the three mask children as a string of 1s and 0s, for example 101 when mask0 and
		// mask2 are shown.
		System.Func<string> masks = () => string.Concat(Enumerable.Range(0, 3).Select(i => root.transform.GetChild(i).gameObject.activeSelf ? "1" : "0"));
		Host.Frames(3);
		Assert.Equal("000", masks());

		use(2, 0);
		use(0, 3);
		Assert.Equal("101", masks());
		Assert.Equal(5, fb.slid.value);
		fb.slid.value = 0;
		use(-2, 0);
		Assert.Equal(5, fb.slid.value);
		use(-1, 0);
		Assert.Equal(new[] { 2, 0 }, gm.custom_skin);

		fb.buymask.Click();
		Assert.Equal("000", masks());
		Assert.Equal(3, fb.slid.value);
		fb.buycolor.Click();
		// Every renderer, inactive ones included, must get the second material. A second click
		// wraps inmat back to 0.
		Assert.All(root.GetComponentsInChildren<Renderer>(true), r => Assert.Same(mat[1], r.material));
		fb.buycolor.Click();
		Assert.Equal(0, gm.inmat);
	}
}
