/*
 * Plays tennis points in a bare level by sending each out landing to the ball as a collision, then
 * reads back the score texts, the whistle, the players' positions and states, and the end canvas.
 * Match builds the level, ball, two out colliders and two bot players inside Host.Build, then runs
 * one frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BallTests : World
{
	easy e;
	AnimationManager p1, p2;
	Collider out1, out2;

	/// <summary>
	/// Builds a bot player for a team with its own start, serve and target markers; the serve spot
	/// is one unit to the side at twice z, so team 1 at -5 serves from (1, 0, -10).
	/// </summary>
	static AnimationManager Player(int team, float z)
	{
		var p = new GameObject("player" + team, typeof(Animator), typeof(CharacterController), typeof(Text)).AddComponent<AnimationManager>();
		p.team = team;
		p.jesers = p.bot = true;
		p.txt = p.GetComponent<Text>();
		p.startpos = new GameObject("start").transform;
		p.service_pos = new GameObject("serve").transform;
		p.target = new GameObject("spot");
		p.startpos.position = new Vector3(0, 0, z);
		p.service_pos.position = new Vector3(1, 0, 2 * z);
		p.target.transform.position = new Vector3(0, 0, z + 3);
		return p;
	}

	void Match()
	{
		Host.AddResource("Canvas_end", Host.Prefab("Canvas_end"));
		Host.Build(() =>
		{
			e = Arena.Level();
			e.ball = new GameObject("ball", typeof(SphereCollider), typeof(Ball)).AddComponent<Rigidbody>();
			e.son_sifflet = e.gameObject.AddComponent<AudioSource>();
			e.txt_p1 = Make<Text>();
			e.txt_p2 = Make<Text>();
			e.superscore = new[] { "0", "15", "30", "40", "game" };
			out1 = new GameObject("out1", typeof(BoxCollider)).GetComponent<Collider>();
			out2 = new GameObject("out2", typeof(BoxCollider)).GetComponent<Collider>();
			p1 = Player(1, -5);
			p2 = Player(2, 5);
		});
		Host.Frame();
	}

	/// <summary>
	/// Fakes the ball touching c, times over, by sending OnCollisionEnter to the ball directly.
	/// </summary>
	void Land(Collider c, int times = 1)
	{
		for (int i = 0; i < times; i++) e.ball.SendMessage("OnCollisionEnter", new Collision(c, Vector3.zero));
	}

	[Fact]
	public void balls_out_score_reset_the_players_and_the_4th_point_ends_the_match()
	{
		Match();
		Land(out2);
		Assert.Equal("15", e.txt_p1.text);
		Assert.True(e.son_sifflet.isPlaying);
		Assert.Equal(p1.service_pos.position, p1.transform.position);   // the serving side's server holds the ball
		Assert.False(e.ball.useGravity);
		Assert.Equal(p2.startpos.position, p2.transform.position);
		p1.Play();
		Host.Frame();
		Assert.Equal("Service", p1.state);
		Assert.Equal("Move", p2.state);
		Assert.True(p2.transform.position.z > 5);
		Land(p1.GetComponent<CharacterController>());   // the serve
		Assert.True(e.ball.useGravity && !e.service);
		Host.Seconds(1);
		p1.Play();
		Host.Frame();
		Assert.Equal("shoot", p1.state);

		Land(out1);
		Assert.Equal("15", e.txt_p2.text);
		// superscore is read by index: two more out2 landings take team 1 to 30 and 40 with no end
		// canvas yet, and the next one reaches index 4, game.
		Land(out2, 2);
		Assert.Null(GameObject.Find("Canvas_end(Clone)"));
		Land(out2);
		Assert.Equal("game", e.txt_p1.text);
		Assert.True(e.youwin);
		Assert.NotNull(GameObject.Find("Canvas_end(Clone)"));
		p1.onetime = true;   // as Move leaves it
		e.order();
		Host.Frame();
		var win = p1.aninme.currentState;
		Host.Frames(2);
		Assert.Equal(("win", win), (p1.state, p1.aninme.currentState));
		Assert.NotEqual("Base Layer.win1", win);   // the pick under this seed

		// A fresh match where four out1 landings give team 2 its game; youwin is expected false
		// there.
		Host.Reset();
		Match();
		Land(out1, 4);
		Assert.Equal("game", e.txt_p2.text);
		Assert.False(e.youwin);
		Assert.NotNull(GameObject.Find("Canvas_end(Clone)"));
	}
}
