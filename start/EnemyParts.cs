// The campaign's content: an enemy prefab for every EnemyPool.ID, the stages of the normal days and
// the boss days, built once as inert templates and rebuilt after Host.Reset.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EnemyParts
{
    private static EnemyContent[] enemies;
    private static StagePool stages;
    private static StagePool bossStages;

    /// <summary>
    /// Every enemy prefab, in EnemyPool.ID order.
    /// </summary>
    public static EnemyContent[] Enemies()
    {
        Make();
        return enemies;
    }

    /// <summary>
    /// The normal days, repeating in order (day d plays stage (d - 1) % 4).
    /// </summary>
    public static StagePool Stages()
    {
        Make();
        return stages;
    }

    /// <summary>
    /// The boss of every fifth day: Gatekeeper (day 5), Lucifer (10), Dragon (15), Ancient (20), then
    /// again from the first.
    /// </summary>
    public static StagePool BossStages()
    {
        Make();
        return bossStages;
    }

    private static void Make()
    {
        if (enemies != null && enemies[0] != null)
        {
            return;
        }
        GameObject arrow = Host.CreatePrefab("Arrow");
        Build.Set(Build.Add<EnemyProjectile>(arrow), "shotSpeed", 8f);
        Build.Add<BoxCollider2D>(arrow).size = new Vector2(0.6f, 0.2f);
        Build.Add<Rigidbody2D>(arrow);

        // Health and gold: value on day 1, then more each day.
        GameObject gargoyle = Walker(EnemyPool.ID.Gargoyle, new Vector2(1f, 1.2f), 12, 6, 1.8f, 2, 0.8f, 1, 0.3f);
        GameObject goblin = Walker(EnemyPool.ID.Goblin, new Vector2(1f, 1.5f), 20, 10, 1f, 4, 1f, 2, 0.5f);
        GameObject skeleton = Walker(EnemyPool.ID.Skeleton, new Vector2(1.1f, 1.8f), 45, 20, 0.7f, 8, 1.5f, 4, 0.8f);
        GameObject archer = Walker(EnemyPool.ID.Archer, new Vector2(1f, 1.6f), 25, 12, 1f, 3, 2f, 3, 0.6f, arrow, 4f);
        GameObject gatekeeper = Gatekeeper();
        GameObject lucifer = Lucifer();
        GameObject dragon = Dragon();
        GameObject ancient = Ancient();

        enemies = new EnemyContent[8];
        foreach (GameObject p in new[] { gargoyle, goblin, skeleton, archer, gatekeeper, lucifer, dragon, ancient })
        {
            EnemyContent content = p.GetComponent<EnemyContent>();
            enemies[(int)content.id] = content;
        }

        stages = new StagePool();
        Build.Set(stages, "stages", new List<GameObject>
        {
            Stage("Outskirts", Wave(goblin, 0, 0, 2.5f, 0), Wave(goblin, 0, 0, 2, 0.3f, 4, -0.3f), Wave(goblin, 0, 0, 2, -0.3f, 4, 0.3f)),
            Stage("Fields", Wave(goblin, 0, 0, 2, 0.3f, 4, -0.3f), Wave(gargoyle, 0, 0.4f, 1, -0.4f, 2, 0), Wave(goblin, 0, 0, 1.5f, 0.3f, 3, -0.3f, 4.5f, 0)),
            Stage("Ruins", Wave(goblin, 0, 0, 2, 0.3f, 4, -0.3f), Wave(archer, 0, 0.3f, 1.5f, -0.3f), Wave(skeleton, 0, 0, 2.5f, 0)),
            Stage("Graveyard", Wave(skeleton, 0, 0.3f, 2, -0.3f), Wave(archer, 0, 0, 1.5f, 0.4f, 3, -0.4f),
                Wave(gargoyle, 0, 0.4f, 0.8f, -0.4f, 1.6f, 0.2f, 2.4f, -0.2f), Wave(skeleton, 0, 0, 2, 0.3f, 4, -0.3f)),
        });
        bossStages = new StagePool();
        Build.Set(bossStages, "stages", new List<GameObject>
        {
            Stage("Gate", Wave(gatekeeper, 0, 0)),
            Stage("Pit", Wave(lucifer, 0, 0)),
            Stage("Peak", Wave(dragon, 0, 0)),
            Stage("Depths", Wave(ancient, 0, 0)),
        });
    }

    private static GameObject Stage(string name, params Stage.Wave[] waves)
    {
        GameObject p = Host.CreatePrefab(name);
        p.transform.position = new Vector3(10f, 0f, 0f);
        Build.Add<Stage>(p).waves = waves;
        return p;
    }

    /// <summary>
    /// One enemy at each (x, y) offset from the spawn line; larger x arrives later.
    /// </summary>
    private static Stage.Wave Wave(GameObject enemy, params float[] xy)
    {
        return new Stage.Wave { enemy = enemy.GetComponent<EnemyContent>(), formation = Formation(xy) };
    }

    private static StageWave Formation(params float[] xy)
    {
        Vector2[] offsets = new Vector2[xy.Length / 2];
        for (int i = 0; i < offsets.Length; i++)
        {
            offsets[i] = new Vector2(xy[2 * i], xy[2 * i + 1]);
        }
        return new StageWave { offsets = offsets };
    }

    private static SimpleEquation Formula(float first, float perDay)
    {
        return new SimpleEquation { constant = first, linear = perDay, exponential = 1 };
    }

    private static CameraShakeParameters Shake(float amount, float duration)
    {
        return new CameraShakeParameters { shakeAmount = amount, shakeDecay = amount / duration, shakeDuration = duration };
    }

    /// <summary>
    /// What every enemy has on its root: a trigger box, a kinematic body, the Animator, a sprite to
    /// tint, its id and battle cry, and the enemy script with its health.
    /// </summary>
    private static T Enemy<T>(EnemyPool.ID id, Vector2 size, float health, float healthPerDay) where T : EnemyBase
    {
        GameObject p = Host.CreatePrefab(id.ToString());
        p.tag = "Enemy";
        p.layer = 10;
        Build.Add<BoxCollider2D>(p).size = size;
        Build.Add<Rigidbody2D>(p);
        Build.Add<Animator>(p);
        Build.Add<SpriteRenderer>(Build.Object("Sprite", p.transform));
        EnemyContent content = Build.Add<EnemyContent>(p);
        content.id = id;
        content.battleCryAudio = new RandomAudioClip();
        content.battleCryAudio.audioClip[0] = new AudioClip();
        T enemy = Build.Add<T>(p);
        Build.Set(enemy, "healthFormula", Formula(health, healthPerDay), "healthBarOffset", new Vector3(0f, size.y * 0.5f + 0.3f, -0.1f));
        return enemy;
    }

    private static void Death<T>(EnemyBase enemy, EnemyState first, float gold, float goldPerDay) where T : EnemyDeathState
    {
        T death = Build.Add<T>(enemy.gameObject);
        Build.Set(death, "goldFormula", Formula(gold, goldPerDay), "dropCrate", death is BossDeathState);
        Build.Set(enemy, "defaultState", first, "deathState", death);
    }

    /// <summary>
    /// A mob: walks left, then hits the base on touching it, or, with an arrow, stops at rangeX and
    /// shoots.
    /// </summary>
    private static GameObject Walker(EnemyPool.ID id, Vector2 size, float health, float healthPerDay, float speed,
        int damage, float hitRate, float gold, float goldPerDay, GameObject arrow = null, float rangeX = 0f)
    {
        EnemyBase enemy = Enemy<EnemyBase>(id, size, health, healthPerDay);
        GameObject p = enemy.gameObject;
        EnemyMovementState move = arrow == null ? Build.Add<EnemyMovementState>(p) : Build.Add<EnemyRangedMovementState>(p);
        EnemyAttackMoveState attack = Build.Add<EnemyAttackMoveState>(p);
        Build.Set(move, "movementSpeed", new Vector2(-speed, 0f), "baseContactState", attack);
        if (arrow != null)
        {
            Build.Set(move, "rangeX", rangeX, "rangedAttackState", attack);
        }
        Build.Set(attack, "damage", damage, "hitRate", hitRate, "moveState", move, "projectilePrefab", arrow);
        Death<EnemyDeathState>(enemy, move, gold, goldPerDay);
        p.GetComponent<Animator>().AddEvent("OnEnemyAttack", "Attack", 0.3f);
        return p;
    }

    /// <summary>
    /// A boss clip's event. In the game a clip stops when the Animator leaves it (death, a push back);
    /// the stand-in has no transitions, so the event is raised only while its state still runs.
    /// </summary>
    private static void Event<T>(GameObject p, string startedBy, float delay, Action<T> method) where T : EnemyState
    {
        p.GetComponent<Animator>().AddEvent(go =>
        {
            T state = go.GetComponent<T>();
            if (go.GetComponent<EnemyBase>().activeState == state)
            {
                method(state);
            }
        }, startedBy, delay);
    }

    /// <summary>
    /// Walks in, summons gargoyles, then winds up and charges the base, and beats on it; pushed back
    /// while beating, it charges again.
    /// </summary>
    private static GameObject Gatekeeper()
    {
        EnemyBase boss = Enemy<GatekeeperBoss>(EnemyPool.ID.Gatekeeper, new Vector2(2f, 3f), 1600, 100);
        GameObject p = boss.gameObject;
        GatekeeperMovementState move = Build.Add<GatekeeperMovementState>(p);
        EnemyIdleState idle = Build.Add<EnemyIdleState>(p);
        GatekeeperSummonState summon = Build.Add<GatekeeperSummonState>(p);
        GatekeeperChargeState charge = Build.Add<GatekeeperChargeState>(p);
        GatekeeperChargedMovementState run = Build.Add<GatekeeperChargedMovementState>(p);
        GatekeeperAttackState attack = Build.Add<GatekeeperAttackState>(p);
        WavePool pattern = new WavePool();
        Build.Set(pattern, "waves", new List<StageWave> { Formation(0, 0.4f, 0.8f, -0.4f), Formation(0, 0, 1, 0.3f, 2, -0.3f) });
        Build.Set(move, "movementSpeed", new Vector2(-1f, 0f), "toChargePosition", 7.5f, "nextState", idle,
            "chargeState", charge, "summonState", summon, "summonChance", 1f);
        Build.Set(summon, "minSummons", 1, "maxSummons", 2, "summonID", EnemyPool.ID.Gargoyle, "summonPattern", pattern,
            "nextState", idle, "chargeState", charge, "cameraShake", Shake(0.1f, 0.3f));
        Build.Set(charge, "chargeTime", 2f, "nextState", run);
        Build.Set(run, "movementSpeed", new Vector2(-4f, 0f), "impactDamage", 8, "nextState", idle, "attackState", attack,
            "cameraShake", Shake(0.3f, 0.4f));
        Build.Set(attack, "damage", 4, "nextState", idle, "chargeState", charge, "cameraShake", Shake(0.15f, 0.2f));
        Death<BossDeathState>(boss, move, 20, 3);
        Event<GatekeeperSummonState>(p, "Summon", 0.5f, s => s.OnGatekeeperSummon());
        Event<GatekeeperSummonState>(p, "Summon", 1f, s => s.OnGatekeeperSummonAnimEnd());
        Event<GatekeeperAttackState>(p, "Attack", 0.5f, s => s.OnGatekeeperAttack());
        Event<GatekeeperAttackState>(p, "Attack", 1f, s => s.OnGatekeeperAttackAnimEnd());
        return p;
    }

    /// <summary>
    /// Stops at range and strikes in frenzies, blinking between strikes and back to the spawn line
    /// after each frenzy; two orbitals catch shots.
    /// </summary>
    private static GameObject Lucifer()
    {
        EnemyBase boss = Enemy<Lucifer>(EnemyPool.ID.Lucifer, new Vector2(1.6f, 3f), 1900, 100);
        GameObject p = boss.gameObject;
        GameObject orbitals = Build.Object("Orbitals", p.transform);
        Build.Add<ShrinkAndDestroy>(orbitals);
        foreach (float y in new[] { 1.4f, -1.4f })
        {
            GameObject orbital = Build.Object("Orbital", orbitals.transform);
            orbital.transform.localPosition = new Vector3(-1.2f, y, 0f);
            orbital.tag = "Orbital";
            Build.Add<CircleCollider2D>(orbital).radius = 0.5f;
            Build.Add<SpriteRenderer>(orbital);
            Build.Add<Orbital>(orbital);
        }
        Build.Set(boss, "orbitals", orbitals);
        LuciferMovementState move = Build.Add<LuciferMovementState>(p);
        LuciferAttackState attack = Build.Add<LuciferAttackState>(p);
        LuciferTeleportState teleport = Build.Add<LuciferTeleportState>(p);
        Build.Set(move, "movementSpeed", new Vector2(-1.5f, 0f), "rangeX", 3f, "rangedAttackState", attack, "attackState", attack,
            "baseContactState", attack);
        Build.Set(attack, "damage", 1, "moveState", move, "teleportState", teleport, "frenzyCount", 4, "speedIncrement", 1.3f);
        Build.Set(teleport, "teleportTime", 0.5f, "minTeleportY", -1f, "maxTeleportY", 1f);
        Death<BossDeathState>(boss, move, 30, 3);
        Event<LuciferAttackState>(p, "Attack", 0.3f, s => s.OnLuciferAttack());
        Event<LuciferAttackState>(p, "Attack", 0.6f, s => s.OnLuciferAttackAnimEnd());
        p.GetComponent<Animator>().SetSpeedParameter("Attack", "Speed");
        return p;
    }

    /// <summary>
    /// Swoops at the base up and down, flies back after each strike, and every second lap stops
    /// short to channel and breathe fire.
    /// </summary>
    private static GameObject Dragon()
    {
        EnemyBase boss = Enemy<BossBase>(EnemyPool.ID.Dragon, new Vector2(2.4f, 2.4f), 5600, 100);
        GameObject p = boss.gameObject;
        GameObject channelling = Build.Object("Channel", p.transform);
        EaseInScale grow = Build.Add<EaseInScale>(channelling);
        channelling.SetActive(false);
        GameObject fire = Build.Object("Breath", p.transform);
        Animator breathing = Build.Add<Animator>(fire);
        fire.SetActive(false);
        DragonMovementState move = Build.Add<DragonMovementState>(p);
        DragonLerpBackState back = Build.Add<DragonLerpBackState>(p);
        DragonChannelingState channel = Build.Add<DragonChannelingState>(p);
        DragonBreathState breath = Build.Add<DragonBreathState>(p);
        Build.Set(move, "movementSpeed", new Vector2(-2f, 1.2f), "minY", -1.2f, "maxY", 1.2f, "impactDamage", 6, "nextState", back,
            "cameraShake", Shake(0.3f, 0.4f), "fireCooldown", 2, "minFiringPosition", 2f, "maxFiringPosition", 3.5f, "channelingState", channel);
        Build.Set(back, "retreatX", 6f, "lerpTime", 1f, "nextState", move);
        Build.Set(channel, "channelTime", 2f, "nextState", breath, "channelAnim", grow);
        Build.Set(breath, "breathDamage", 3, "hitRate", 1f, "breathTime", 3f, "nextState", move, "breathAnim", breathing,
            "cameraShake", Shake(0.1f, 0.5f));
        Death<BossDeathState>(boss, move, 40, 3);
        return p;
    }

    /// <summary>
    /// Creeps to range calling mobs from the spawn line, then strikes in streaks, each blow harder
    /// and slower than the last, until pushed back.
    /// </summary>
    private static GameObject Ancient()
    {
        EnemyBase boss = Enemy<BossBase>(EnemyPool.ID.Ancient, new Vector2(2.2f, 3.2f), 8100, 100);
        GameObject p = boss.gameObject;
        AncientMoveState move = Build.Add<AncientMoveState>(p);
        AncientAttackState attack = Build.Add<AncientAttackState>(p);
        Build.Set(move, "movementSpeed", new Vector2(-0.8f, 0f), "rangeX", 3f, "rangedAttackState", attack, "baseContactState", attack,
            "summonedEnemy", new[] { EnemyPool.ID.Gargoyle, EnemyPool.ID.Goblin }, "summonWave", Formation(0, 0.3f, 1, -0.3f), "summonRate", 4f);
        Build.Set(attack, "damage", 2, "hitRate", 1.5f, "moveState", move, "baseCameraShake", Shake(0.1f, 0.2f), "addCameraShake", Shake(0.05f, 0.1f));
        Death<BossDeathState>(boss, move, 50, 3);
        Event<AncientAttackState>(p, "Attack", 0.3f, s => s.OnEnemyAttack());
        return p;
    }
}
