/*
 * Drives the player firefly as a Unity physics body. Each frame Update pins it to the z = 0 plane,
 * adds upward thrust, tilt and arrow-key forces and clamps its speed, while trigger and collision
 * callbacks start bounces, kill or are killed by enemies and switch on timed item powers. Each
 * power sets private flags read by Update and static Simulator flags and counters, and is ended by
 * its Termine method, run later by Invoke or early when a same or clashing item is picked up. A
 * finishGame trigger sets the static isOnTop, handing Update to a scripted ascent and, 9 seconds
 * later, the next level.
 */
using System;
using UnityEngine;

[Serializable]
public class Firefly : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every Firefly and read without an instance; Start resets it to
    /// false and the finishGame trigger sets it to true.
    /// </summary>
    public static bool isOnTop;
    public Simulator simulator;
    /// <summary>
    /// Seconds each timed item power lasts before Invoke runs its Termine method.
    /// </summary>
    public float effectItemTime;
    /// <summary>
    /// Y component written into Physics.gravity at Start and when hyper gravity ends; hyper gravity
    /// uses 1.15 times it. Physics.gravity is global, so every rigidbody in the scene feels the
    /// change.
    /// </summary>
    public float fireflyGravity;
    public GameObject fireFlyTrail;
    public GameObject fireFlyFinal;
    /// <summary>
    /// Half-width of the random sideways kick added to x velocity while hyperbounciness is on: the
    /// added value lies between -velocityBounce and velocityBounce.
    /// </summary>
    public float velocityBounce;
    public GameObject effectDeath;
    public GameObject effectJump;
    public GameObject effectGravity;
    public GameObject effectRotationStranger;
    public GameObject effectArmour;
    public GameObject effectEnemyDie;
    public GameObject effectCristalsDestroy;
    public GameObject effectSnap;
    public GameObject effectGetItem;
    public GameObject effectFly;
    /// <summary>
    /// Seconds the continuous upward thrust lasts after a bounce; Start sets it to 2 and Update
    /// compares timerImpulse against it.
    /// </summary>
    private float timeOfImpulseOn;
    private float timerImpulse;
    private Transform childDieTransform;
    private bool freeFly;
    private bool hyperbounciness;
    private bool solidArmour;
    private bool fireFlyImpulseOn;
    private bool superJump;
    private float velocityMinimun;
    private float velocityFireFly;
    private float colliderX;
    private float colliderY;
    private float colliderZ;
    /// <summary>
    /// Force sizes set in Start; the thrust ones are scaled by Time.deltaTime where used, so 740 at
    /// a 0.02 s frame gives a push of 14.8 in that frame.
    /// </summary>
    private float continousSpeed;
    private float impulseSpeed;
    private float superJumpSpeed;
    private float horizontalSpeed;
    /// <summary>
    /// True until the first FireflyOnTop call after reaching the finish; toTheLeft then picks the
    /// drift side of the final ascent.
    /// </summary>
    private bool allowOnTop;
    private bool toTheLeft;
    /// <summary>
    /// Cleared on a platform bounce and set again by EnabledImpulse one second later, so platforms
    /// touched within that second give no bounce.
    /// </summary>
    private bool enabledImpulseSound;
    private int framesSinceImpulseOff;

    public virtual void Start()
    {
        // Ends any item power still flagged in the static Simulator fields, so counters such as
        // itemsAtOnce are lowered for powers left from an earlier run; each Termine call does
        // nothing when its flag is already false.
        TermineEffectItem();
        timeOfImpulseOn = 2;
        timerImpulse = 0;
        // Power visuals start hidden and are shown only while their item is active.
        effectJump.SetActiveRecursively(false);
        effectGravity.SetActiveRecursively(false);
        effectRotationStranger.SetActiveRecursively(false);
        effectArmour.SetActiveRecursively(false);
        effectFly.SetActiveRecursively(false);
        hyperbounciness = false;
        solidArmour = false;
        superJump = false;
        isOnTop = false;
        toTheLeft = false;
        allowOnTop = true;
        enabledImpulseSound = true;
        // Physics.gravity is a struct property, so it is read, changed and written back; only y is
        // replaced, keeping x and z.
        Vector3 gravity = Physics.gravity;
        gravity.y = fireflyGravity;
        Physics.gravity = gravity;
        continousSpeed = 740;
        impulseSpeed = 25000;
        superJumpSpeed = 35000;
        horizontalSpeed = 100;
        framesSinceImpulseOff = 0;
    }

    public virtual void Update()
    {
        // Pins the body to z = 0 each frame so forces or collisions never move it out of the 2D
        // play plane.
        Vector3 position = transform.position;
        position.z = 0;
        transform.position = position;
        // Three modes: normal play while isOnTop is false; after the finish trigger, a slow rise
        // until FireflyOnTop clears allowOnTop; then a faster rise drifting to one side.
        if (!isOnTop)
        {
            // While the thrust window is open, the push is 740 × deltaTime per frame, or 1036 ×
            // deltaTime with super jump (1.4 × 740).
            if (fireFlyImpulseOn)
            {
                if (!superJump)
                    GetComponent<Rigidbody>().AddForce(Vector3.up * continousSpeed * Time.deltaTime);
                else
                    GetComponent<Rigidbody>().AddForce(Vector3.up * 1.4f * continousSpeed * Time.deltaTime);
            }

            if (!freeFly)
            {
                framesSinceImpulseOff++;
                // timerImpulse counts seconds since FireFlyImpulseOn reset it; once it passes
                // timeOfImpulseOn (2 s) the thrust stops, so at 60 frames per second it stops
                // about 120 frames after a bounce.
                timerImpulse += Time.deltaTime;
                if (fireFlyImpulseOn && !(timerImpulse <= timeOfImpulseOn))
                    FireFlyImpulseOff();
                // The fall animation starts as soon as vertical speed turns negative.
                if (!(GetComponent<Rigidbody>().velocity.y >= 0))
                    GetComponent<Animation>().CrossFade("fall");
            }
            else
            {
                // Free fly keeps the thrust off every frame and instead rises with 3000 ×
                // deltaTime while the push area is pressed, or sinks with 20 × deltaTime
                // otherwise.
                FireFlyImpulseOff();
                if (Simulator.pushAreaPushed)
                    GetComponent<Rigidbody>().AddForce(Vector3.up * 3000 * Time.deltaTime);
                else
                    GetComponent<Rigidbody>().AddForce(-Vector3.up * 20 * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.UpArrow))
                GetComponent<Rigidbody>().AddForce(Vector3.up);
            // Tilt steers sideways: the accelerometer reading times horizontalSpeed (100) is
            // applied as force each frame without deltaTime scaling; the arrow keys add a fixed 14
            // either way.
            GetComponent<Rigidbody>().AddForce(Vector3.right * (Accelerometer.GetAccForceX() * horizontalSpeed));
            if (Input.GetKey("right"))
                GetComponent<Rigidbody>().AddForce(Vector3.right * 14);
            if (Input.GetKey("left"))
                GetComponent<Rigidbody>().AddForce(Vector3.left * 14);
            // Speed is clamped in normal play only; neither finish-ascent branch is limited.
            LimitVelocity();
        }
        else if (allowOnTop)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * 0.7f * continousSpeed * Time.deltaTime);
            // Invoke is queued again on every frame of this branch; FireflyOnTop checks
            // allowOnTop, so only the first call to fire spawns the trail and picks a side, and
            // later ones do nothing.
            Invoke("FireflyOnTop", 1.5f);
        }
        else
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * 1.3f * continousSpeed * Time.deltaTime);
            // Drifts right or left at 0.4 × 740 × deltaTime, on the side FireflyOnTop chose at
            // random.
            if (!toTheLeft)
                GetComponent<Rigidbody>()
                    .AddForce(Vector3.right * 0.4f * continousSpeed * Time.deltaTime);
            else
                GetComponent<Rigidbody>()
                    .AddForce(Vector3.right * -0.4f * continousSpeed * Time.deltaTime);
        }
    }

    public virtual void LimitVelocity()
    {
        // Clamps vertical speed to -4 to 4.5 and horizontal speed to -1.5 to 1.5, one bound at a
        // time, each written back through a copied Vector3. Example: (2, 6, 0) becomes (1.5, 4.5,
        // 0), and (-0.5, -7, 0) becomes (-0.5, -4, 0).
        float topLimitY = 4.5f;
        float bottomLimitY = -4;
        float topLimitX = 1.5f;
        if (!(GetComponent<Rigidbody>().velocity.y <= topLimitY))
        {
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            velocity.y = topLimitY;
            GetComponent<Rigidbody>().velocity = velocity;
        }

        if (!(GetComponent<Rigidbody>().velocity.y >= bottomLimitY))
        {
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            velocity.y = bottomLimitY;
            GetComponent<Rigidbody>().velocity = velocity;
        }

        if (!(GetComponent<Rigidbody>().velocity.x <= topLimitX))
        {
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            velocity.x = topLimitX;
            GetComponent<Rigidbody>().velocity = velocity;
        }

        if (!(GetComponent<Rigidbody>().velocity.x >= -topLimitX))
        {
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            velocity.x = -topLimitX;
            GetComponent<Rigidbody>().velocity = velocity;
        }
    }

    public virtual void FireFlyImpulse(bool allowSuperJump)
    {
        // Plays blink, queues speed to start once other clips finish and blends back to idle after
        // 1.5 s, then pushes upward and opens the thrust window through FireFlyImpulseOn.
        GetComponent<Animation>().Play("blink");
        GetComponent<Animation>().CrossFadeQueued("speed", 1, QueueMode.CompleteOthers);
        Invoke("PlayIdle", 1.5f);
        // Sets vertical speed to 4 before the impulse, so each bounce starts from the same upward
        // speed whatever the fall speed was.
        Vector3 velocity = GetComponent<Rigidbody>().velocity;
        velocity.y = 4;
        GetComponent<Rigidbody>().velocity = velocity;
        // The push is scaled by frame time: at deltaTime 0.02 it is 25000 × 0.02 = 500, or 700
        // with super jump.
        if (superJump)
            GetComponent<Rigidbody>().AddForce(Vector3.up * superJumpSpeed * Time.deltaTime);
        else
            GetComponent<Rigidbody>().AddForce(Vector3.up * impulseSpeed * Time.deltaTime);
        // Resetting the timer here restarts the 2-second thrust window on each bounce.
        FireFlyImpulseOn();
    }

    public virtual void FireFlyLittleImpulse()
    {
        GetComponent<Animation>().Play("blink");
        GetComponent<Animation>().CrossFadeQueued("speed", 1, QueueMode.CompleteOthers);
        Invoke("PlayIdle", 1.5f);
        // Unlike a full bounce, this zeroes vertical speed and opens no thrust window; the push is
        // three times the super-jump size, 105000 × deltaTime, or 2100 at deltaTime 0.02.
        Vector3 velocity = GetComponent<Rigidbody>().velocity;
        velocity.y = 0;
        GetComponent<Rigidbody>().velocity = velocity;
        GetComponent<Rigidbody>().AddForce(Vector3.up * 3 * superJumpSpeed * Time.deltaTime);
    }

    public virtual void FireFlyImpulseOn()
    {
        timerImpulse = 0;
        fireFlyImpulseOn = true;
    }

    public virtual void FireFlyImpulseOff()
    {
        framesSinceImpulseOff = 0;
        fireFlyImpulseOn = false;
    }

    /// <summary>
    /// Run by Invoke 1.5 s after a bounce or free-fly pickup to blend back to idle.
    /// </summary>
    public virtual void PlayIdle() => GetComponent<Animation>().CrossFade("idle");

    public virtual void OnCollisionEnter(Collision collision)
    {
        GameObject childObject;
        // With hyperbounciness, each collision adds a random amount within ±velocityBounce to x
        // velocity and zeroes z, so bounces scatter sideways but stay in the play plane.
        if (hyperbounciness)
        {
            var x = GetComponent<Rigidbody>().velocity.x +
                    UnityEngine.Random.Range(-velocityBounce, velocityBounce);
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            velocity.x = x;
            GetComponent<Rigidbody>().velocity = velocity;
            velocity = GetComponent<Rigidbody>().velocity;
            velocity.z = 0;
            GetComponent<Rigidbody>().velocity = velocity;
        }

        // With solid armour only bad-tagged objects named GemThirdKill or GemMultiKill react: they
        // are counted, shattered with an effect and sound, and deactivated, while other bad
        // objects do nothing. Without armour any bad collision ends the game.
        if (solidArmour)
        {
            childObject = collision.gameObject;
            if (childObject.gameObject.tag == "bad")
                if (childObject.gameObject.name == "GemThirdKill" ||
                    childObject.gameObject.name == "GemMultiKill")
                {
                    Simulator.glassThisLevel++;
                    Instantiate(effectCristalsDestroy, childObject.transform.position,
                        Quaternion.identity);
                    EffectManager.PlaySound(SoundsLibrary.DESTROY_CRYSTAL);
                    childObject.gameObject.SetActiveRecursively(false);
                }
        }
        else if (collision.gameObject.tag == "bad")
            GameOver();
    }

    public virtual void OnTriggerEnter(Collider trigger)
    {
        // The tag is checked in three separate chains (platform or finish, then enemies, then
        // flowRider or item), and a tag acts in each chain it matches.
        string triggerTag = trigger.gameObject.tag;
        if (triggerTag == "dynamicPlatform")
        {
            if (enabledImpulseSound)
            {
                // Further platform bounces are ignored until EnabledImpulse sets the flag again
                // one second later.
                enabledImpulseSound = false;
                EffectManager.PlaySound(SoundsLibrary.FIREFLY_JUMP);
                Invoke("EnabledImpulse", 1);
                // Zeroing first also clears horizontal speed, so the bounce goes straight up
                // unless hyperbounciness adds its random x afterwards.
                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                FireFlyImpulse(true);
                if (hyperbounciness)
                {
                    var x = GetComponent<Rigidbody>().velocity.x +
                            UnityEngine.Random.Range(-velocityBounce, velocityBounce);
                    Vector3 bounceVelocity = GetComponent<Rigidbody>().velocity;
                    bounceVelocity.x = x;
                    GetComponent<Rigidbody>().velocity = bounceVelocity;
                    bounceVelocity = GetComponent<Rigidbody>().velocity;
                    bounceVelocity.z = 0;
                    GetComponent<Rigidbody>().velocity = bounceVelocity;
                }
            }
        }
        else if (triggerTag == "finishGame")
        {
            // Setting the static isOnTop moves Update into the finish ascent; horizontal speed is
            // cut and ReachTheTop runs after 9 seconds.
            isOnTop = true;
            MusicManager.PlayOnce(SoundsLibrary.MUSIC_GAME_FINISH);
            Vector3 finishVelocity = GetComponent<Rigidbody>().velocity;
            finishVelocity.x = 0;
            GetComponent<Rigidbody>().velocity = finishVelocity;
            Invoke("ReachTheTop", 9);
        }

        // With solid armour the firefly kills bats, fangs, spiders and plants through their
        // Destruction component instead of dying; each kill is scored only while IsLive returns
        // true, and plants add a fixed 150 to desireScore.
        if (solidArmour)
        {
            GameObject childObject = trigger.gameObject;
            Destruction childDie;
            if (childObject.gameObject.tag == "bat" || childObject.gameObject.tag == "bat_fang")
            {
                childDie = (Destruction)childObject.transform.GetComponent("Destruction");
                if (childDie && childDie.IsLive())
                {
                    Simulator.batThisLevel++;
                    Simulator.desireScore += Simulator.SCORE_PER_BAT;
                    childDie.DestroyObject();
                }
            }
            else if (childObject.gameObject.tag == "spider")
            {
                childDie = (Destruction)childObject.transform.GetComponent("Destruction");
                if (childDie.IsLive())
                {
                    Simulator.spiderThisLevel++;
                    Simulator.desireScore += Simulator.SCORE_PER_SPIDER;
                    childDie.DestroyObject();
                }
            }
            else if (childObject.gameObject.tag == "plant")
            {
                childDie = (Destruction)childObject.transform.GetComponent("Destruction");
                if (childDie.IsLive())
                {
                    Simulator.desireScore += 150;
                    childDie.DestroyObject();
                }
            }
        }
        else if (triggerTag == "bat_fang" || triggerTag == "spider" || triggerTag == "plant")
        {
            GameOver();
        }
        else if (triggerTag == "bat")
        {
            GameObject childObject = trigger.gameObject;
            if (childObject)
            {
                Destruction childDie = (Destruction)childObject.transform.GetComponent("Destruction");
                if (childDie.IsLive())
                {
                    Simulator.batThisLevel++;
                    FireFlyLittleImpulse();
                    Simulator.desireScore += Simulator.SCORE_PER_BAT;
                    childDie.DestroyObject();
                }
            }
        }

        // Entering flowRider sets vertical speed to 3: Random.Range with int bounds excludes the
        // upper one, so (3, 4) gives 3.
        if (triggerTag == "flowRider")
        {
            GetComponent<Animation>().CrossFade("bowling");
            int y = UnityEngine.Random.Range(3, 4);
            Vector3 flowVelocity = GetComponent<Rigidbody>().velocity;
            flowVelocity.y = y;
            GetComponent<Rigidbody>().velocity = flowVelocity;
        }
        else if (triggerTag == "item")
        {
            EffectManager.PlaySound(SoundsLibrary.GET_ITEM);
            Instantiate(effectGetItem, transform.position, Quaternion.identity);
            Item childItem = (Item)trigger.GetComponent("Item");
            // Every timed item first ends an earlier one of its type, then raises itemsAtOnce; its
            // Termine method lowers it once, guarded by the active flag, and cancels its pending
            // timer, so an old timer neither decrements twice nor ends a newer effect early.
            var itemType = childItem.itemType;
            // Area items only change the push area type; they set no flag and leave itemsAtOnce
            // alone.
            if (itemType == Item.ITEM_TYPE_DOUBLE_AREA)
            {
                simulator.SetPushAreaType(Simulator.PUSHAREA_TYPE_DOUBLE);
            }
            else if (itemType == Item.ITEM_TYPE_MINI_AREA)
            {
                simulator.SetPushAreaType(Simulator.PUSHAREA_TYPE_MINI);
            }
            else if (itemType == Item.ITEM_TYPE_JET_WATER)
            {
                // Jet water and flow exclude each other, so picking jet water ends a running flow
                // first.
                TermineEffectFlow();
                TermineEffectJetWater();
                Simulator.aquaEffect = true;
                Simulator.ITEM_ACTIVE_JET_WATER = true;
                Invoke("TermineEffectJetWater", effectItemTime);
                Simulator.itemsAtOnce++;
                // The flag turns true once three powers run together, such as armour, bounce and
                // snap picked up within effectItemTime.
                if (Simulator.itemsAtOnce > 2)
                    Simulator.itemsAtOnceMoreThan2 = true;
            }
            else if (itemType == Item.ITEM_TYPE_ARMOUR_SOLID)
            {
                TermineEffectArmorSolid();
                solidArmour = true;
                effectArmour.SetActiveRecursively(true);
                Simulator.ITEM_ACTIVE_ARMOUR_SOLID = true;
                Invoke("TermineEffectArmorSolid", effectItemTime);
                Simulator.itemsAtOnce++;
                if (Simulator.itemsAtOnce > 2)
                    Simulator.itemsAtOnceMoreThan2 = true;
            }
            else if (itemType == Item.ITEM_TYPE_SNAP_CHRISTALS)
            {
                TermineEffectSnapChristals();
                effectSnap.active = true;
                Simulator.ITEM_ACTIVE_SNAP_CHRISTALS = true;
                Invoke("TermineEffectSnapChristals", effectItemTime);
                Simulator.itemsAtOnce++;
                if (Simulator.itemsAtOnce > 2)
                    Simulator.itemsAtOnceMoreThan2 = true;
            }
            else if (itemType == Item.ITEM_TYPE_POWER_BOUND)
            {
                TermineEffectBounciness();
                effectRotationStranger.SetActiveRecursively(true);
                hyperbounciness = true;
                Simulator.ITEM_ACTIVE_POWER_BOUND = true;
                Invoke("TermineEffectBounciness", effectItemTime);
                Simulator.itemsAtOnce++;
                if (Simulator.itemsAtOnce > 2)
                    Simulator.itemsAtOnceMoreThan2 = true;
            }
            else if (itemType == Item.ITEM_TYPE_HYPER_GRAVITY)
            {
                // Hyper gravity, super jump and flow exclude one another, so this ends the other
                // two before raising gravity to 1.15 × fireflyGravity.
                TermineEffectSuperJump();
                TermineEffectFlow();
                TermineEffectHyperGravity();
                Vector3 gravity = Physics.gravity;
                gravity.y = fireflyGravity * 1.15f;
                Physics.gravity = gravity;
                effectGravity.SetActiveRecursively(true);
                simulator.AumentPosition();
                Simulator.ITEM_ACTIVE_HYPER_GRAVITY = true;
                Invoke("TermineEffectHyperGravity", effectItemTime);
                Simulator.itemsAtOnce++;
                if (Simulator.itemsAtOnce > 2)
                    Simulator.itemsAtOnceMoreThan2 = true;
            }
            else if (itemType == Item.ITEM_TYPE_SUPER_JUMP)
            {
                TermineEffectSuperJump();
                TermineEffectFlow();
                TermineEffectHyperGravity();
                superJump = true;
                effectJump.SetActiveRecursively(true);
                simulator.AumentPosition();
                Simulator.ITEM_ACTIVE_SUPER_JUMP = true;
                Invoke("TermineEffectSuperJump", effectItemTime);
                Simulator.itemsAtOnce++;
                if (Simulator.itemsAtOnce > 2)
                    Simulator.itemsAtOnceMoreThan2 = true;
            }
            else if (itemType == Item.ITEM_TYPE_FREE_FLY)
            {
                TermineEffectFreeFly();
                GetComponent<Animation>().CrossFadeQueued("speed", effectItemTime, QueueMode.CompleteOthers);
                Invoke("PlayIdle", 1.5f);
                effectFly.SetActiveRecursively(true);
                // Free fly zeroes velocity on pickup; from then on Update uses the push-area
                // controls instead of bounce thrust until TermineEffectFreeFly.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                Simulator.ITEM_ACTIVE_FREE_FLY = true;
                freeFly = true;
                Invoke("TermineEffectFreeFly", effectItemTime);
                Simulator.itemsAtOnce++;
                if (Simulator.itemsAtOnce > 2)
                    Simulator.itemsAtOnceMoreThan2 = true;
            }
            else if(itemType == Item.ITEM_TYPE_FLOW)
            {
                // Flow ends super jump, jet water and hyper gravity as well as an earlier flow;
                // TermineEffectFlow stops its music again.
                TermineEffectFlow();
                TermineEffectSuperJump();
                TermineEffectJetWater();
                TermineEffectHyperGravity();
                MusicManager.Play(SoundsLibrary.EFFECT_FLOW_WATER);
                Simulator.flowEffect = true;
                Simulator.ITEM_ACTIVE_FLOW = true;
                Invoke("TermineEffectFlow", effectItemTime);
                Simulator.itemsAtOnce++;
                if (Simulator.itemsAtOnce > 2)
                    Simulator.itemsAtOnceMoreThan2 = true;
            }
            // The item is removed after its effect is applied, and also for types not handled
            // above.
            childItem.DestroyItem();
        }
    }

    public virtual void OnTriggerStay(Collider trigger)
    {
        // Runs every physics step while inside: flowRider holds vertical speed at 4, since int
        // Range(4, 5) returns 4, and the finish zone adds 200 × deltaTime upward.
        if (trigger.gameObject.tag == "flowRider")
        {
            GetComponent<Animation>().CrossFade("bowling");
            int y = UnityEngine.Random.Range(4, 5);
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            velocity.y = y;
            GetComponent<Rigidbody>().velocity = velocity;
        }

        if (trigger.gameObject.tag == "finishGame")
            GetComponent<Rigidbody>().AddForce(Vector3.up * 200 * Time.deltaTime);
    }

    public virtual void ReachTheTop()
    {
        GameManager.NextLevel();
        // STATE_TOP is set after GameManager.NextLevel returns.
        Simulator.state = Simulator.STATE_TOP;
    }

    public virtual void GameOver()
    {
        EffectManager.PlaySound(SoundsLibrary.DEATH_FIREFLY);
        Instantiate(effectDeath, transform.position, Quaternion.identity);
        // Gravity is turned off and velocity zeroed so the body stays where it died while the
        // death effect plays.
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        MusicManager.Stop();
        simulator.Die();
    }

    public virtual void TermineEffectJetWater()
    {
        // Every Termine method follows one pattern: act only if its static flag is set, cancel the
        // pending Invoke, undo visuals and flags, and lower itemsAtOnce by one.
        if (Simulator.ITEM_ACTIVE_JET_WATER)
        {
            CancelInvoke("TermineEffectJetWater");
            Simulator.ITEM_ACTIVE_JET_WATER = false;
            Simulator.aquaEffect = false;
            Simulator.itemsAtOnce--;
        }
    }

    public virtual void TermineEffectArmorSolid()
    {
        if (Simulator.ITEM_ACTIVE_ARMOUR_SOLID)
        {
            CancelInvoke("TermineEffectArmorSolid");
            effectArmour.SetActiveRecursively(false);
            Simulator.ITEM_ACTIVE_ARMOUR_SOLID = false;
            solidArmour = false;
            Simulator.itemsAtOnce--;
        }
    }

    public virtual void TermineEffectSnapChristals()
    {
        if (Simulator.ITEM_ACTIVE_SNAP_CHRISTALS)
        {
            CancelInvoke("TermineEffectSnapChristals");
            Simulator.ITEM_ACTIVE_SNAP_CHRISTALS = false;
            effectSnap.active = false;
            Simulator.itemsAtOnce--;
        }
    }

    public virtual void TermineEffectBounciness()
    {
        if (Simulator.ITEM_ACTIVE_POWER_BOUND)
        {
            CancelInvoke("TermineEffectBounciness");
            effectRotationStranger.SetActiveRecursively(false);
            Simulator.ITEM_ACTIVE_POWER_BOUND = false;
            hyperbounciness = false;
            Simulator.itemsAtOnce--;
        }
    }

    public virtual void TermineEffectHyperGravity()
    {
        if (Simulator.ITEM_ACTIVE_HYPER_GRAVITY)
        {
            CancelInvoke("TermineEffectHyperGravity");
            effectGravity.SetActiveRecursively(false);
            Simulator.ITEM_ACTIVE_HYPER_GRAVITY = false;
            // Restores normal gravity to fireflyGravity, as set in Start.
            Vector3 gravity = Physics.gravity;
            gravity.y = fireflyGravity;
            Physics.gravity = gravity;
            Simulator.itemsAtOnce--;
        }
    }

    public virtual void TermineEffectSuperJump()
    {
        if (Simulator.ITEM_ACTIVE_SUPER_JUMP)
        {
            CancelInvoke("TermineEffectSuperJump");
            effectJump.SetActiveRecursively(false);
            Simulator.ITEM_ACTIVE_SUPER_JUMP = false;
            superJump = false;
            Simulator.itemsAtOnce--;
        }
    }

    public virtual void TermineEffectFreeFly()
    {
        if (Simulator.ITEM_ACTIVE_FREE_FLY)
        {
            CancelInvoke("TermineEffectFreeFly");
            effectFly.SetActiveRecursively(false);
            // Rigidbody gravity is switched on whenever free fly ends.
            GetComponent<Rigidbody>().useGravity = true;
            freeFly = false;
            Simulator.ITEM_ACTIVE_FREE_FLY = false;
            Simulator.itemsAtOnce--;
        }
    }

    public virtual void TermineEffectFlow()
    {
        if (Simulator.ITEM_ACTIVE_FLOW)
        {
            CancelInvoke("TermineEffectFlow");
            MusicManager.Stop();
            Simulator.flowEffect = false;
            Simulator.ITEM_ACTIVE_FLOW = false;
            Simulator.itemsAtOnce--;
        }
    }

    public virtual void TermineEffectItem()
    {
        // Ends every power in turn; the order does not matter because each call is guarded by its
        // own flag.
        TermineEffectJetWater();
        TermineEffectArmorSolid();
        TermineEffectSnapChristals();
        TermineEffectBounciness();
        TermineEffectHyperGravity();
        TermineEffectSuperJump();
        TermineEffectFreeFly();
        TermineEffectFlow();
    }

    public virtual void FireflyOnTop()
    {
        if (allowOnTop)
        {
            allowOnTop = false;
            // The field is replaced by its spawned copy, which is then parented to the firefly so
            // the trail follows it.
            fireFlyTrail = (GameObject)Instantiate(fireFlyTrail, transform.position,
                Quaternion.identity);
            Instantiate(fireFlyFinal, transform.position, Quaternion.identity);
            fireFlyTrail.transform.parent = transform;
            // Random.Range(0, 2) with int bounds gives 0 or 1, so each side has an even chance.
            toTheLeft = UnityEngine.Random.Range(0, 2) == 0;
        }
    }

    public virtual void EnabledImpulse() => enabledImpulseSound = true;
}
