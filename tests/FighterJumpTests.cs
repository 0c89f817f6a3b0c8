/*
 * Arena builds the level base and a fighter prefab, and the test checks that an Animator state
 * whose start behaviour has make_update Jump lifts the fighter by jump_power along Jump_curve.
 */
using UnityEngine;
using Xunit;

// A level's base and its fighters, as the level scene and the fighter prefabs hold them.
static class Arena
{
	public static easy Level()
	{
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		return new GameObject("easy").AddComponent<easy>();
	}

	// Basic_anim and a CharacterController on the root, the Animator on the model.
	public static Basic_anim Fighter(Vector3 pos)
	{
		var p = Host.Prefab("fighter", typeof(CharacterController), typeof(Basic_anim));
		Host.Child(p, "model", typeof(Animator));
		return ((GameObject)Object.Instantiate(p, pos, Quaternion.identity)).GetComponent<Basic_anim>();
	}

	/// <summary>
	/// Makes a start behaviour whose only setting is its update action.
	/// </summary>
	public static start State(Basic_anim.EMenuMode update)
	{
		var s = ScriptableObject.CreateInstance<start>();
		s.make_update = update;
		return s;
	}
}

public class FighterJumpTests : World
{
	[Fact]
	public void a_state_whose_update_action_is_Jump_lifts_the_fighter_along_Jump_curve()
	{
		Basic_anim f = null;
		Host.Build(() => { Arena.Level(); f = Arena.Fighter(Vector3.zero); });
		f.jump_power = 2;
		f.Jump_curve = AnimationCurve.Linear(0, 0, 1, 1);
		var anim = f.GetComponentInChildren<Animator>();
		anim.AddBehaviour("jump", Arena.State(Basic_anim.EMenuMode.Jump));
		anim.AddBehaviour("land", Arena.State(Basic_anim.EMenuMode.no));
		Host.Frame();

		anim.Play("jump");
		Host.Seconds(0.25f);
		// The heights are jump_power times the curve at the time spent in the state: 2 × 0.25 =
		// 0.5, then 2 × 0.5 = 1.
		Assert.Equal(0.5, f.transform.position.y, 1);
		Host.Seconds(0.25f);
		Assert.Equal(1, f.transform.position.y, 1);

		// A state whose action is no keeps the height already reached.
		anim.Play("land");
		Host.Seconds(0.3f);
		Assert.Equal(1, f.transform.position.y, 1);
	}
}
