/*
 * Runs a won level's end sequence, then both exits of the Ending screen, checking the pay, best
 * score, stars, saved list and loaded scene.
 */
using UnityEngine;
using Xunit;

public class EndingTests : World
{
	[Fact]
	public void the_end_sequence_pays_scores_and_saves_then_Retry_or_change_scene_load()
	{
		var e = Level.Make();
		var gm = GameManager.me;
		gm.inlevel = 2;
		gm.lvl[2] = 100;
		gm.money = 10;
		e.score = 150;
		e.youwin = true;
		e.finish();
		var end = Object.FindObjectOfType<Ending>();
		Host.Frame();
		// Retry and change_scene called before the sequence has run are expected to leave the
		// level in place.
		end.Retry();
		end.change_scene();
		Host.Frame();
		Assert.True(e);
		Host.Seconds(1.1f);
		Assert.Equal("Good Game", end.fin_score.text);
		// 10 money plus the 150 score gives 160, and 150 replaces the stored best of 100.
		Assert.Equal(160, gm.money);
		Assert.Equal(150, gm.lvl[2]);
		Assert.Equal(1, gm.lvl_star[2]);
		Assert.Equal(150, ES2.LoadList<int>("lvl")[2]);
		end.Retry();
		Host.Frame();
		Assert.False(e);
		Assert.Equal("Level", Application.loadedLevelName);

		easy.me.finish();
		Host.Seconds(1.1f);
		Assert.Equal(150, gm.lvl[2]);   // a lower score leaves the best as it is
		Assert.Equal(1, gm.lvl_star[2]);
		Object.FindObjectOfType<Ending>().change_scene();
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
