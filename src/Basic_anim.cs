/*
 * Runs one fighting character, either a bot or the player, and each frame turns steering values
 * into movement, animation parameters and attack effects. Start caches the components and starts
 * repeating timers, and LateUpdate then does the per-frame work. In LateUpdate, the phase handler
 * picked through Enum runs, bot_now or the player branch sets bh and bv, and ground and forward
 * rays update state. The result is a velocity that goes to the CharacterController and an animator
 * whose current state sets info and onetime. Hits arrive through takedmg, dmg_explo and the
 * takedmg_direct methods, and each one ends in check_if_life, which handles death once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using System.Linq;

public class Basic_anim : MonoBehaviour
{
    [SerializeField]
    public Dictionary<string, Anim> diction = new Dictionary<string, Anim>();
    public List<string> _keys = new List<string>();
    public List<Anim> _values = new List<Anim>();
    public string choice;
    public static string[] choix;
    
    public delegate void AnimationHandle();
    public delegate void GUIMethod();
    public AnimationHandle animationState;
    public string info;
    public string make;
    public int iam;
    public int team;
    public float max_speed =5f;
    public float max_base_speed =5f;
    public float max_mount_speed =15f;

    public enum MoveStyle
    {
        nothing, Nav, Car,Rig,
    }

    public MoveStyle move_style;
    public EMenuMode change;
    [SerializeField]
    public EnumeratedDelegate<EMenuMode, GUIMethod> Enum;


    public int life = 5;
    public bool can_move = true;
    public GameObject ServicePos;
    public GameObject IdlePos;
    public List<System.Reflection.MethodInfo> newww;
    public Animator meca;
    public CharacterController car;
    public NavMeshAgent nav;
    public Rigidbody rig;


    public List<Anim> Action;

    public bool get_stuff;
    public Weapon weapon;


    public GameObject[] stuff_obj;
    public GameObject stuffpos;

    public Vector3 last_pos;
    public Vector3 velocity;
    public Vector3 velocity_jump;

    public Vector3 new_velocity;

    public Vector3 directionVector;
    public Vector3 velocity_boost_on_impact;

    public float move_speed;
    public float move_rotation;
    public float boost;
    public bool dead;
    public GameObject Target;
    public GameObject cam;

    public bool bot;
    public GameObject pos_grenade;
    public Transform hand;

    public int Energie;


    public bool OnGroud;


    public List<GameObject> Player;

    public bool atk;
    public float makedmg;


    public bool onetime;



    //JUMP
    public float jump_power;
    public AnimationCurve Jump_curve;
    public GameObject Mount;
    public GameObject hit_forward_obj;
    public Vector3 shootpos;
    public AnimationClip animClip;


    public bool one_grenade;

    public bool bta, btb, btx, bty;
    public float bh, bv;

    public bool gravity;

    public float jump_start;
    public GameObject Explosion_obj;

    public float Dmg_on_dash;
    public float Velo_on_dash;

    public bool strafe;

    /// <summary>
    /// Per-action settings: the effects, knockback, energy cost and explosion that Every_Start
    /// applies when the action begins, with mode matched by select_action.
    /// </summary>
    [System.Serializable]
    public class Anim
    {
        public Imake mode;
        public AnimationClip animation;
        public float speedAnimation = 1.0f;
        public float flichValue = 0f;
        public bool speedTuning = false;
        public float attackTimer = 0.5f;
        public float multipleDamage = 1.0f;
        public GameObject attackFX;
        public AudioClip soundFX;
        public Direction_vector direct;
        public float boost;
        public bool ready;
        public GameObject shoot;
        public GameObject Explosion;
        public float Dmg_on_dash;
        public float Velo_on_dash;
        public bool stop_move;

        public float atk_power;
        public AnimationCurve curve;
        public int Energie_cost;
    }

    public enum Direction_vector
    {
        nothing, forward, backward, left, right, up, down,hit
    }
    public enum EMenuMode
    {
        no, Atk, Jump_Start, Jump, Jump_end
    }
    public enum Imake
    {
        no, jump, atk, shoot, hit,bighit,dash,Explosion,atk2,atk3,atk4
    }

    public void no() { }

    void Awake()
    {

        // The handlers are passed in the same order as the EMenuMode members (no, Atk, Jump_Start,
        // Jump, Jump_end), and LateUpdate calls the current one every frame while alive.
        Enum = new EnumeratedDelegate<EMenuMode, GUIMethod>(new GUIMethod[] { no, Atk, Jump_Start, Jump, Jump_end});
    }
    public GameObject[] waypoint;
    Vector3 Startpos;
    public int combo;

    [Header("ON HIT")]
    public GameObject obj_create_on_hit;
    [Header("ON DEAD")]

    public bool Bot_Repop;
    /// <summary>
    /// A coroutine: it caches components and sets up timers, then waits half a second before
    /// choosing a first Target, presumably so other characters tagged "Player" exist by then.
    /// </summary>
    IEnumerator Start()
    {
        Startpos = transform.position;

        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            rig = gameObject.GetComponent<Rigidbody>();
        }
        meca = gameObject.GetComponentInChildren<Animator>();



        waypoint = GameObject.FindGameObjectsWithTag("Respawn");

        if (gameObject.GetComponent<AudioSource>() != null)
        {
            odio = gameObject.GetComponent<AudioSource>();
        }
        car = gameObject.GetComponent<CharacterController>();
        if (gameObject.GetComponent<NavMeshAgent>() != null)
        {
            nav = gameObject.GetComponent<NavMeshAgent>();
        }

        if (bot)
        {
            // Bots get four repeating callbacks at 1 s, 3 s, 5 s and 0.3 s, of which only two
            // (attack trigger) and tree (random pause) have bodies; players instead lose energy
            // every 9 s through Food.
            InvokeRepeating("one", 1f, 1f);
            InvokeRepeating("two", 3f, 3f);
            InvokeRepeating("tree", 5f, 5f);
            InvokeRepeating("zero", .3f, .3f);
        }
        else
        {
            InvokeRepeating("Food", 9f, 9f);
        }


        if (get_stuff)
        {
            if (bot)
            {
                // Integer Random.Range excludes its upper bound, so any index of stuff_obj can be
                // picked. The copy is parented to stuffpos with zeroed local rotation and position
                // so it sits exactly on the mount point.
                GameObject prefab = stuff_obj[UnityEngine.Random.Range(0, stuff_obj.Length)];
                GameObject stuff = Instantiate(prefab, stuffpos.transform.position, prefab.transform.rotation);
                stuff.transform.parent = stuffpos.transform;
                stuff.transform.localEulerAngles = Vector3.zero;
                stuff.transform.localPosition = Vector3.zero;
            }
            else
            {
                GameObject prefab = GameManager.me.weapon[GameManager.me.inweapon].iam;
                // The spawn position is overwritten right after parenting, so only the zeroed
                // localPosition matters.
                GameObject stuff = Instantiate(prefab, stuffpos.transform.localPosition, Quaternion.identity);
                stuff.transform.parent = stuffpos.transform;
                stuff.transform.localEulerAngles = Vector3.zero;
                stuff.transform.localPosition = Vector3.zero;
            }
        }
        yield return new WaitForSeconds(0.5f);
        check_target();


    }

    public void evry3s()
    {
        // Picks a random point inside boud's world bounds, flattened to ground height, as the new
        // last_gold.
        Bounds b = boud.bounds;
        Vector3 pos = random_pos_in_box(b);
        pos.y = 0;
        last_gold = pos;
    }

    public void Food()
    {

        // Equality test: finish is called on the tick where Energie reaches exactly 0.
        Energie--;
        if (Energie == 0) easy.me.finish();

    }

    public void Gold()
    {
        last_gold = transform.position;


    }

    public void check_target()
    {

        // Keeps only other objects tagged "Player" that carry this component, then picks one at
        // random. With no candidates Target is left as it was, and LateUpdate retries every frame
        // while it is null.
        Player = new List<GameObject>(GameObject.FindGameObjectsWithTag("Player"));
        Player = Player.Where(EnemyChar => EnemyChar != this.gameObject && EnemyChar.GetComponent<Basic_anim>() != null).ToList();
        if (Player.Count != 0)
            Target = Player[UnityEngine.Random.Range(0,Player.Count)];
    }

    public void bot_do()
    {

    }

    [Header("BOT ORDER")]
    public bool can_atk;
    public bool can_special_atk;
    public bool can_pause;
    public bool can_follow_player;
    public bool can_fear;
    public bool can_random_pos;

    public void Move()
    {

    }


    public GameObject hit_forward()
    {
        RaycastHit hit;
        // Inverting the one-bit mask of the own layer makes the ray ignore colliders on this
        // character's layer and hit every other layer.
        int layerMask = 1 << gameObject.layer;
        layerMask = ~layerMask;
        Vector3 start = transform.position;
        // The ray starts 0.35 units above the pivot and reaches 0.5 units forward, so only
        // something directly in front at about knee height counts.
        start.y += 0.35f;
        
        Debug.DrawLine(start, start + transform.forward * 0.5f,Color.red, 1f);
        if (Physics.Raycast(start, transform.forward, out hit, 0.5f, layerMask))
        {
            // Blending the normal over time smooths surfaceNormal instead of snapping it to each
            // hit.
            surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
            return hit.collider.gameObject;
        }else
        {
            return null;
        }
    }


    public void Atk()
    {


    }

    public void OnDestroy()
    {

    }
    
    public void Every_Start()
    {
        // onetime makes the setup run once per action. It is reset by Every_End, by the jump
        // handlers and by LateUpdate whenever the animator is in the move state.
        if (!onetime)
        {
            onetime = true;
            // toutletemps is the Anim record for the action now starting; it must be set before
            // this call.
            Anim anim = toutletemps;
            Debug.Log(("ATK"+anim.ready));
      
            if (anim.attackFX != null)
            {
                Vector3 fxPos = transform.position;
                fxPos.y += 1.25f;
                // The effect spawns 1.25 up and 0.75 forward of the pivot and is parented so it
                // follows the character, then removed after 1.5 s.
                fxPos += transform.forward * 0.75f;
                GameObject fx = Instantiate(anim.attackFX, fxPos, transform.rotation);
                fx.transform.parent = transform;
                Destroy(fx, 1.5f);
            }

            if (anim.soundFX != null)
            {
                odio.clip = anim.soundFX;
                odio.Play();
                if (!odio.isPlaying)
                {
                    Debug.Log("Play Sound");
                }
            }
            if (anim.shoot != null)
            {
                Shoot(anim.shoot);

            }

            if (anim.Explosion != null)
            {
                // The explosion is only stored here; hit_ground detonates it at the next ground
                // contact and clears it.
                Explosion_obj = anim.Explosion;

            }
            Energie -= anim.Energie_cost;
            // These are read later by the victim's takedmg, which pushes by Velo_on_dash and then
            // zeroes the attacker's value.
            Dmg_on_dash = anim.Dmg_on_dash;
            Velo_on_dash = anim.Velo_on_dash;
            gameObject.BroadcastMessage("ready_to_fight",anim.ready, SendMessageOptions.DontRequireReceiver);


            if (anim.direct != Direction_vector.nothing)
            {
                // Example: direct = forward and boost = 4 gives 4 × transform.forward, added to
                // movement in LateUpdate and decayed toward zero at 1 unit per second.
                velocity_boost_on_impact = direction_vector(anim.direct) * anim.boost;
            }

            // Actions flagged stop_move freeze steering and the NavMeshAgent until Every_End
            // restores both.
            if (anim.stop_move)
            {
                can_move = false;
                if (nav != null)
                    nav.Stop();
            }

        }
    }

    public void Every_Update()
    {
    }

    public void Every_End()
    {
        onetime = false;
        can_move = true;
        if (nav != null)
            nav.Resume();
        gameObject.BroadcastMessage("ready_to_fight", false, SendMessageOptions.DontRequireReceiver);
    }

    public void Explosion(GameObject expl)
    {

        Debug.Log("Explosion");
        Instantiate(expl, transform.position, Quaternion.identity);
        // A sphere of radius 15 swept 15 units upward from the character; every other collider hit
        // gets dmg_explo with this as the source.
        RaycastHit[] hits = Physics.SphereCastAll(transform.position, 15, transform.up, 15);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.gameObject != gameObject)
            {
                hits[i].collider.gameObject.transform.gameObject.SendMessage("dmg_explo", this, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void Shoot(GameObject obj)
    {

       // shootpos is added in world space, so it does not rotate with the character; the missile
       // is removed after 1 s.
       GameObject missile = Instantiate(obj, transform.position + shootpos, transform.rotation);
       Destroy(missile, 1f);
        missile.GetComponent<Missile>().mono = this;
    }

    public void begin_anim()
    {

    }



    public void Jump_Start()
    {
        Debug.Log("Jump_Start");

        // The height at the start of the jump is the base that Jump adds the curve height to.
        jump_start = transform.position.y;

    }

    public bool invu;


    public void Jump()
    {
        Debug.Log("Jump");

        AnimatorStateInfo currentBaseState = meca.GetCurrentAnimatorStateInfo(0);
        // Taking normalizedTime modulo 1 keeps the progress in [0,1) even when the state loops.
        // Example: jump_power 3 and Jump_curve(0.5) = 1 put y at jump_start + 3.
        float timer = currentBaseState.normalizedTime % 1;
        Vector3 pos = transform.position;
        Debug.Log("currentState.length" + currentBaseState.length);
        float height = jump_power * Jump_curve.Evaluate(timer);
        pos.y = jump_start + height;
        // Height is driven while airborne or during the first 30% of the clip, but not before 5%,
        // so the start of the clip does not snap the character off its base height.
        if (!OnGroud || timer < 0.3f)
        {

            if (timer > 0.05f)
            {
                transform.position = pos;
            }
            onetime = false;

        }


    }

    public void Jump_end()
    {
        Debug.Log("end jump");
        // Returns the animator to the move state and clears jump drift, so the next action's
        // Every_Start can run again.
        onetime = false;
        meca.Play("move");
        velocity_jump = Vector3.zero;
    }

    public void push()
    {

    }
    
    public void grip_update()
    {
        
        // LateUpdate sets gravity again on the next frame from the animator state, so this only
        // lasts until then.
        gravity = false;

    }

    public void takedmg(Basic_anim action)
    {
        // A character never damages itself, even when its own action reaches it.
        if (action == this) return;


        select_action(action.make);
        // The attacker's combo grows with each landed hit, while the victim's combo resets.
        action.combo++;
        combo = 0;
        // Integer Random.Range(1, 1) returns 1, so each accepted hit costs one life point.
        int dmg = UnityEngine.Random.Range(1, 1);


        // Knockback points away from the attacker and is scaled by the attacker's Velo_on_dash.
        // That value is zeroed right after, so a second victim of the same action gets no push
        // until Every_Start sets it again.
        velocity_boost_on_impact = (transform.position - action.gameObject.transform.position).normalized * action.Velo_on_dash;
        action.Velo_on_dash = 0;

        Debug.Log("TaKEDMG" + velocity_boost_on_impact);

        if (obj_create_on_hit != null)
        {

            Instantiate(obj_create_on_hit, transform.position + Vector3.up, Quaternion.identity);
        }

        // invu blocks further life loss until after_hit runs 0.1 s later; knockback and the hit
        // object still apply during that window.
        if (!invu && !dead)
        {
            invu = true;
            life -= dmg;
            // Each hit taken refunds 10 energy, clamped to 0..100, and the new value is sent to
            // the animator.
            Energie = Mathf.Clamp(Energie + 10, 0, 100);
            meca.SetInteger("energie", Energie);
            easy.me.score += UnityEngine.Random.Range(100, 200);
            int stateHash = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
            // Restarts the hit animation only when it is not already playing, so repeated hits do
            // not keep resetting it.
            if (stateHash != Animator.StringToHash("Base Layer.hit"))
            {
                meca.Play("hit");
            }
            check_if_life();
            Invoke("after_hit", 0.1f);
        }
    }
    


    public void dmg_explo(Basic_anim action)
    {

        // Falloff is linear over 10 units. Example: a source 4 units away gives force 6, a
        // horizontal push of 3 along the away direction, and a vertical part multiplied by 6
        // again. At 10 or more units only the one life point is lost.
        float force = Vector3.Distance(transform.position, action.gameObject.transform.position);
        force = Mathf.Clamp((10 - force), 0, 10);

        Vector3 push = (transform.position - action.gameObject.transform.position).normalized * force / 2;
        push.y *= force;
        velocity_boost_on_impact += push;
        life--;
        easy.me.score += 25;

        check_if_life();
    }

    public void takedmg_direct(int dmg)
    {
        life -= dmg;
        easy.me.score += dmg;
        check_if_life();
    }

    public void takedmg_direct2(int dmg)
    {
        // Same as takedmg_direct but without any score; LateUpdate uses it with 5000 to kill a
        // character that falls below y = -140.
        life -= dmg;

        check_if_life();
    }

    public void check_if_life()
    {
        // Strictly below zero, so a character with life 5 dies on the sixth point of damage. dead
        // makes this run only once.
        if (life < 0 && !dead)
        {
            dead = true;
            meca.Play("dead", 0, 0f);
            meca.SetBool("dead", true);
            if (!bot)
            {
                // For the player, finish is delayed 1.5 s so the death animation can play.
                easy.me.Invoke("finish", 1.5f);
            }
            else if (bot)
            {
                GameManager.me.ilvl++;
                GameManager.me.fakeloot++;
                easy.me.bot_dead();
                // A dead bot updates the counters on GameManager.me and easy.me and removes itself
                // after 3 s.
                Destroy(this.gameObject, 3f);
            }
        }
    }

    public void wakeup()
    {
        // Integer range, so the restored life is between 30 and 59.
        life = UnityEngine.Random.Range(30, 60);
        dead = false;
        meca.Play("wakeup",0,0);
        meca.SetBool("dead", false);

    }

    public void after_hit()
    {
        invu = false;
    }

    public void Death()
    {
    }
    

    public void change_action(string action)
    {

        Enum.SetFunctionByName(action);

    }

    public void Move_now()
    {

    }



    public void bot_now()
    {
        if (Target == null) return;

        // home keeps the previous Startpos for this frame's steering. Near the target (under 2.5
        // units) the anchor jumps by up to 5 units in a random direction; otherwise it follows the
        // bot.
        Vector3 home = Startpos;
        float dist = Vector3.Distance(transform.position, Target.transform.position);
        if (dist < 2.5f)
        {
            Startpos += UnityEngine.Random.onUnitSphere * 5f;
        }
        else
        {
            Startpos = transform.position;
        }

        home.y = 0;

        bv = 1;
        float gain =5;
        Vector3 lookdir = transform.InverseTransformPoint(home);


        // Angle in degrees of home relative to the bot's facing, positive to the right. With gain
        // 5 a 10° error gives 50, clamped to 1, so any error of 0.2° or more turns at full rate.
        // Mathf.Sign(1) is 1 and does not change the result.
        float angleDif = Mathf.Atan2(lookdir.x, lookdir.z) * Mathf.Rad2Deg;

        float turn = Mathf.Clamp(angleDif *gain,-1, 1) * Mathf.Sign(1);

        bh = turn;
        // lookme also rotates the bot toward Target every frame, on top of the turn value fed to
        // the animator.
        lookme(Target);
        bta = false;
        btb = false;
        btx = false;
        bty = false;
    }



    public void player_now()
    {

    }

    public void hit_ground()
    {

        RaycastHit hit;
        int layerMask = 1 << gameObject.layer;
        layerMask = ~layerMask;
        Debug.DrawLine(transform.position, transform.position - transform.up * 0.5f,Color.green, 1f);

        if (Physics.Raycast(transform.position, -transform.up, out hit, 100))
        {
            if (hit.distance > .3f)
            {
                OnGroud = false;
            }
            else
            {
                surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
                last_hit = Time.time;
                OnGroud = true;
                if(Explosion_obj != null)
                {
                    Explosion(Explosion_obj);
                    Explosion_obj = null;
                }
            }
        }
        else
        {
            OnGroud = false;
        }
    }
    
    void LateUpdate()
    {

        // Falling below y = -140 deals 5000 damage, enough to trigger death through check_if_life.
        if (transform.position.y < -140)
        {
            takedmg_direct2(5000);

        }
        if(Target == null)
        {
            check_target();
        }
        if (!dead)
        {
            // Runs the handler for the current EMenuMode phase, for example Jump while airborne.
            // Dead characters skip it.
            Enum.CurrentFunction();
            push();
        }


        if (bot)
        {
            bot_now();
        }
        else
        {
            // Distance is updated only for the player; for bots it keeps its previous value, which
            // the doubling check below reads.
            Distance = Vector3.Distance(transform.position, easy.me.hit_pos.transform.position);

            if (easy.me.hitscreen)
            {
                lookme(((easy.me.hit_pos).gameObject) );
                bv = 1;
            }else
            {
                bv = 0;
            }


        }

        // Steering is zeroed after the bot or player branch, so stop_move actions and mount
        // changes override any input this frame.
        if (!can_move)
        {
            bh = 0;
            bv = 0;
        }

        hit_forward_obj = hit_forward();
        hit_ground();

        // Far from the hit position the forward input doubles to 2, which the animator receives as
        // Vertical.
        if(Distance > 5)
        {
            bv *= 2;
        }
        int stateHash = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
        meca.SetFloat("Horizontal", bh);
        meca.SetFloat("Vertical", bv);

        if (stateHash == Animator.StringToHash("Base Layer.jump"))
        {
            gravity = false;

        }
        else
        {
            gravity = true;
            
        }

        // Speed eases toward max_speed at a rate of 10 × deltaTime while there is any input, and
        // drops to zero at once when there is none.
        if (Mathf.Abs(bh) + Mathf.Abs(bv) != 0f)
        {
            move_speed = Mathf.Lerp(move_speed, max_speed, Time.deltaTime * 10);
        }
        else
        {
            move_speed = 0;
        }
        if (strafe)
        {
            // Forward motion comes only when strafe is on. It is scaled by deltaTime, unlike the
            // impact and jump vectors added next, which act as per-frame displacement.
            new_velocity = transform.forward * (move_speed + boost + (Mathf.Abs(bh) + Mathf.Abs(bv))) * Time.deltaTime;
           

        }
        else
        {
            new_velocity = Vector3.zero;
        }




        new_velocity += velocity_boost_on_impact;
        new_velocity += velocity_jump;

        // boost fades at 60 units per second and impact knockback at 1 unit per second. The final
        // velocity eases toward the target at 20 × deltaTime, which smooths sudden changes.
        boost = Mathf.MoveTowards(boost, 0, Time.deltaTime * 60);
        velocity_boost_on_impact = Vector3.MoveTowards(velocity_boost_on_impact, Vector3.zero, Time.deltaTime );
        velocity = Vector3.Lerp(velocity, new_velocity,Time.deltaTime * 20);

        // Dead characters keep their animation but do not move.
        if (dead)
        {
            velocity = Vector3.zero;
        }
        if (!bot)
        {
            // CharacterController.Move takes a displacement for this frame, which is why velocity
            // already includes deltaTime.
            if (car != null)
                car.Move(velocity);
            
        }
        else
        {
            if (car != null)
                car.Move(velocity);
        }


        // Back in the move state, any finished action may start again, and Rand gets an integer
        // 0..2 so the animator can vary its choice.
        if (stateHash == Animator.StringToHash("Base Layer.move"))
        {
            onetime = false;
            meca.SetFloat("Rand", UnityEngine.Random.Range(0, 3));
        }



        if (stateHash == Animator.StringToHash("Base Layer.move"))
        {

            info = "Move";

        }
        else if (stateHash == Animator.StringToHash("Base Layer.bta") ||
                 stateHash == Animator.StringToHash("Base Layer.btb") ||
                 stateHash == Animator.StringToHash("Base Layer.bty") ||
                 stateHash == Animator.StringToHash("Base Layer.btx"))
        {

        }
        else if (stateHash == Animator.StringToHash("Base Layer.jump"))
        {
            info = "Jump";
        }

    }



    public void letmount()
    {
        // While mounted, the mount is snapped to the animator's transform plus fixed offsets each
        // call, and the GoMount button dismounts.
        meca.SetBool("Mount", isMount);


        if (Mount == null)
        {
            Mount = easy.me.car;
        }


        if (isMount)
        {
            Mount.transform.position = meca.transform.position + mount_offset;
            Mount.transform.eulerAngles = meca.transform.eulerAngles + mount_offset_rotation;
            if (ETCInput.GetButtonDown("GoMount"))
            {
                Dis_Mount();
            }
        }
        else
        {
            float distance = Vector3.Distance(transform.position, Mount.transform.position);

            if (ETCInput.GetButtonDown("GoMount"))
            {

                // Within 5 units the button mounts. Further away it plays a sound and moves
                // easy.me.car to the character instead, so the next press mounts.
                if (distance < 5f)
                {
                    Go_Mount();
                }
                else
                {
                    easy.me.son_push_bonus.Play();
                    easy.me.car.transform.position = transform.position;

                    Mount = easy.me.car;
                }

            }
        }
    }

    public void calcul_move()
    {


    }



    public void nav_mesh_update()
    {
        if (easy.me.hit_pos == null)
        {

            return;
        }
        // No path is set while easy.me.hit_pos is missing, while dead or without a target.
        if (dead) return;

        if (Target == null)
            return;

      last_gold.y = 0;
             float d = Vector3.Distance(transform.position,Target.transform.position);
             // The destination is refreshed only when more than 1 unit from the target, which
             // stops the agent from crowding it.
             if (d > 1)
             {
                if(nav != null)
                {
                    nav.SetDestination(Target.transform.position);
                }
              
                
             }
    }



    public Vector3 last_gold;
    public AudioSource odio;
    public Basic_anim.Anim toutletemps;


    public void FixedUpdate()
    {

        if (nav != null)
        {

            nav_mesh_update();
        }


        // Measured speed comes from the change in position per physics step (Time.deltaTime
        // returns the fixed step inside FixedUpdate), so it includes knockback and agent motion,
        // not only input.
        calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
        Magnitude = calcul_velocity.magnitude;
        last_pos = transform.position;

        // Eased at 15 × deltaTime so the Magnitude animator parameter does not jump between steps.
        meca.SetFloat("Magnitude", Mathf.Lerp(meca.GetFloat("Magnitude"), Magnitude, Time.deltaTime * 15));
    }

    public float Distance;


    public Vector3 calcul_velocity;
    public float Magnitude;
    public Collider boud;
    public bool isMount;


    /// <summary>
    /// Each axis is drawn on its own, giving a uniform point inside the box.
    /// </summary>
    public Vector3 random_pos_in_box(Bounds bb)
    {
        float x = UnityEngine.Random.Range(bb.min.x, bb.max.x);
        float y = UnityEngine.Random.Range(bb.min.y, bb.max.y);
        float z = UnityEngine.Random.Range(bb.min.z, bb.max.z);
        Vector3 pos = new Vector3(x, y, z);
        return pos;
    }

    public void takedmgB()
    {
        Debug.Log("hit");
        // Only the player loses a life here; bots ignore it. easy.me.finish is called when
        // easy.me.life reaches zero or below.
        if (!bot)
        {
            easy.me.life--;
            easy.me.UIlife.change(easy.me.life);
            if (easy.me.life <= 0)
            {
                easy.me.finish();
            }
        }
    }

    public void Dis_Mount()
    {
        Debug.Log("Dis_Mount");

        isMount = false;
        // The mount gets the message too. Speed returns to max_base_speed and steering stays off
        // until something sets can_move again.
        Mount.SendMessage("Dis_Mount");
        can_move = false;
        max_speed = max_base_speed;
    }

    public void OnTriggerEnter(Collider Other)
    {
        // Keeps only the latest trigger entered; leaving any trigger clears it.
        Colliderhit = Other;
    }

    public void OnTriggerStay(Collider Other)
    {
    }

    public void OnTriggerExit(Collider Other)
    {
        Colliderhit = null;
        // Leaving a "Build" or "Saloon" trigger hides the related button.
        if (Other.gameObject.tag == "Build")
        {
            easy.me.bouton_dynamite.GetComponent<ETCButton>().visible = false;
        }
        if (Other.gameObject.tag == "Saloon")
        {
            easy.me.bouton_start_fight.GetComponent<ETCButton>().visible = false;
        }
    }

    public void OnCollisionStay(Collision Other)
    {
        if (Other.gameObject.tag == "Cheval")
        {
            // Touching an object tagged "Cheval" stops this body's linear and angular motion for
            // as long as contact lasts.
            rig.velocity = Vector3.zero;
            rig.angularVelocity = Vector3.zero;
        }
    }

    public void lookme(GameObject target)
    {
        if (target != null && !dead)
        {
            Vector3 dir = target.transform.position - transform.position;
            // Height is ignored, so the character only turns about the vertical axis. It turns 4 ×
            // deltaTime of the way each call and stores the flat distance used by two.
            dir.y = 0;
            Quaternion rot = Quaternion.LookRotation(dir);
            transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * 4f);
            Vector3 from = transform.position;
            Vector3 to = target.transform.position;
            from.y = 0;
            to.y = 0;
            target_distance = Vector3.Distance(from, to);
        }
    }

    public void inpout()
    {
    }

    public bool check_player(Vector3 pos, Vector3 look)
    {
        bool seen = false;
        RaycastHit hit;
        // Only layer 8 is tested, within 100 units.
        int layerMask = 1 << 8;
        if (Physics.Raycast(pos, look, out hit, 100f, layerMask))
        {
            seen = true;
        }
        return seen;
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "Terrain")
        {
            // Contact with "Terrain" feeds the same smoothed surfaceNormal and last_hit timestamp
            // as hit_ground.
            surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
            last_hit = Time.time;
        }
    }



    public int select_action(string select)
    {
        if (select != "no")
        {
            for (int i = 0; i < Action.Count; i++)
            {
                // The string is parsed to an Imake on each pass; a name that is not an Imake
                // member makes Enum.Parse throw. "no" and names without a matching Action give -1,
                // otherwise the first matching index is returned.
                if (Action[i].mode == (Imake)System.Enum.Parse(typeof(Imake), select))
                {
                    return i;
                }

            }
        }
        return -1;
    }


    public Collider Colliderhit;

    [Header("MOUNT")]
    public Vector3 mount_offset_rotation;
    public Vector3 mount_offset;
    public float target_distance;

    public void Go_Mount()
    {
        Debug.Log("Go_Mount");

        isMount = true;
        Mount.SendMessage("Go_Mount");
        can_move = false;
        // Mounting raises max_speed to max_mount_speed; Dis_Mount restores max_base_speed.
        max_speed = max_mount_speed;
    }
    public Vector3 surfaceNormal;
    public float last_hit;
    public float lerpSpeed;

    public void one()
    {


    }

    public bool pause;

    public void two()
    {
        // Every 3 s, a bot within 3 flat units of its target starts an attack through the
        // animator, if can_atk allows it.
        pause = false;

        Debug.Log("One");

        if (target_distance < 3 && can_atk)
        {
            meca.SetBool("atk", true);

        }



    }
    public void tree()
    {
        // Values 76..99 pass, so there is a 24% chance every 5 s; two clears pause again on its
        // next tick.
        if (UnityEngine.Random.Range(0, 100) > 75)
        {
            pause = true;
        }
    }
    public void zero()
    {


    }


    public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }


    public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }



    public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }



    public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {


    }



    public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {


    }

    /// <summary>
    /// Maps an action's direction to a world vector from the character's current axes. hit aims at
    /// Target and falls back to forward when there is none; nothing gives zero.
    /// </summary>
    public Vector3 direction_vector(Direction_vector direct)
    {
        Vector3 dir = Vector3.zero;
        
        
        if(direct == Direction_vector.nothing)
        {
            dir = Vector3.zero;
        }else if(direct == Direction_vector.backward)
        {
            dir = -transform.forward;
        }
        else if (direct == Direction_vector.down)
        {
            dir = -transform.up;

        }else if(direct == Direction_vector.forward)
        {
            dir = transform.forward;
        }else if(direct == Direction_vector.hit)
        {
            if (Target != null)
            {
                dir = (Target.transform.position -transform.position).normalized; 
            }
            else
            {
                dir = transform.forward;
            }
        }else if (direct == Direction_vector.up)
        {
            dir = transform.up;

        }
        else if (direct == Direction_vector.right)
        {
            dir = transform.right;

        }
        else if (direct == Direction_vector.left)
        {
            dir = -transform.right;

        }
        
        return dir;
    }

}
