/*
 * Asset with one attack's settings: clip and speed, timer, damage multiplier, effect, sound,
 * direction, boost, shoot prefab and curve.
 */
using UnityEngine;

public class sciptable : ScriptableObject {

	public string _name="Normal";
	public AnimationClip animation;
	public float speedAnimation = 1f;
	public float flichValue;
	public bool speedTuning;
	public float attackTimer = 0.5f;
	public float multipleDamage = 1f;
	public GameObject attackFX;
	public AudioClip soundFX;
	public Basic_anim.Direction_vector direct ;
	public float boost ;
	public bool ready;
	public GameObject shoot;
	public AnimationCurve curve ;
}
