/*
 * Boots the game through Host to check that the GameManager prefab gives one instance that lasts
 * across scene loads, and that pow rises with the hours since last_time_played, capped at 12.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : World
{
	[Fact]
	public void the_first_scene_makes_one_GameManager_that_survives_scene_loads()
	{
		Host.AddResource("GameManager", Scenes.GameManagerPrefab());
		Host.AddScene("Menu", () => new GameObject("check").AddComponent<CheckGameManager>());
		Host.LoadScene("Menu");
		Host.Frame();
		var first = GameManager.me;
		Application.LoadLevel("Menu");
		Host.Frames(2);

		var managers = Object.FindObjectsOfType<GameManager>();
		Assert.Single(managers);
		Assert.Equal("GameManager", managers[0].name);
		Assert.Same(first, managers[0]);
		Assert.Same(GameManager.me, first);
		Assert.Contains("Init YOUR_ADMOB_UNIT_ID", AndroidAdMobController.calls);
	}

	[Fact]
	public void pow_grows_by_the_hours_since_the_last_game_and_stays_within_12()
	{
		var prefab = Scenes.GameManagerPrefab();
		var gm = prefab.GetComponent<GameManager>();
		gm.chart = true;
		gm.pow = 3;
		gm.last_time_played = System.DateTime.Now.AddHours(-5.5);
		// 3 plus 5.5 hours is expected to give 8, so the half hour adds nothing; three days later
		// the sum is held at 12.
		Assert.Equal(8, Scenes.Boot(prefab).pow);

		Host.Reset();
		gm = (prefab = Scenes.GameManagerPrefab()).GetComponent<GameManager>();
		gm.chart = true;
		gm.pow = 3;
		gm.last_time_played = System.DateTime.Now.AddDays(-3);
		Assert.Equal(12, Scenes.Boot(prefab).pow);
	}
}
