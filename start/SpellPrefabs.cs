// The spells' battle prefabs: each a Spell (or kin) that SpellManager instantiates, with its animation
// prefab (a trigger manager and its triggers, the clip's events and its despawn) and, for the drag
// casts, the range indicator that follows the finger. World: x from -9.6 to 9.6, y from -5.4 to 5.4.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SpellPrefabs
{
    /// <summary>Where the tap casts land: the field right of the base.</summary>
    private static readonly Vector3 Field = new Vector3(1.5f, -0.5f, 0);
    private static readonly Vector2 FieldSize = new Vector2(17, 9);
    private static readonly Color Fire = new Color(1f, 0.5f, 0.1f);
    private static readonly Color Ice = new Color(0.4f, 0.8f, 1f);
    private static readonly Color Wind = new Color(0.8f, 1f, 0.8f);
    private static readonly Color Shock = new Color(1f, 1f, 0.3f);
    private static readonly Color Holy = new Color(1f, 0.9f, 0.6f);

    /// <summary>
    /// The battle prefab of a spell, named after it (the HUD names its button from this name).
    /// </summary>
    public static GameObject Make(SPELL id, Sprite icon)
    {
        string name = id.ToString();
        Vector3[] three = { new Vector3(-1.5f, 0, 0), Vector3.zero, new Vector3(1.5f, 0, 0) };
        switch (id)
        {
            case SPELL.Attack:
                return Cast<Spell>(name, icon, OneTick<AoETrigger>(name, Field, FieldSize, 0, Holy), null);
            case SPELL.Fireball:
                return Cast<LinearSpell>(name, icon, OneTick<FireballAoETrigger>(name, Vector3.zero, Vector2.zero, 1.5f, Fire), Indicator(name));
            case SPELL.Fireblast:
                return Cast<Spell>(name, icon, OneTick<FireballAoETrigger>(name, Field, FieldSize, 0, Fire), null);
            case SPELL.IceShard:
                return Cast<DraggableSpell>(name, icon, OneTick<IceShardAoETrigger>(name, Vector3.zero, Vector2.zero, 1.5f, Ice), Indicator(name));
            case SPELL.Frostbite:
                return Cast<DraggableMultiSpell>(name, icon, Multi<SpellTriggerManager, IceShardAoETrigger>(name, Vector3.zero, three, Vector2.zero, 1.2f, Ice), Indicator(name, three));
            case SPELL.Blizzard:
                Vector3[] five = new Vector3[5];
                for (int i = 0; i < 5; i++)
                {
                    five[i] = new Vector3(-5.5f + 3.4f * i, 0, 0);
                }
                return Cast<BlizzardSpell>(name, icon, Multi<IceShardAOETriggerManager, IceShardAoETrigger>(name, Field, five, new Vector2(3.4f, 9), 0, Ice), null);
            case SPELL.Gust:
                return Cast<GustSpell>(name, icon, Travelling(name, false), Indicator(name));
            case SPELL.Gale:
                return Cast<GustSpell>(name, icon, Travelling(name, true), Indicator(name));
            case SPELL.Tornado:
                return Cast<DraggableSpell>(name, icon, Tornado(name), Indicator(name));
            case SPELL.Zap:
                return Cast<DraggableSpell>(name, icon, OneTick<ZapAoETrigger>(name, Vector3.zero, Vector2.zero, 1.2f, Shock), Indicator(name));
            case SPELL.Bloodrazor:
                return Cast<Spell>(name, icon, OneTick<ZapAoETrigger>(name, Field, FieldSize, 0, Shock), null);
            case SPELL.Storm:
                return Cast<DraggableMultiSpell>(name, icon, Multi<SpellTriggerManager, ZapAoETrigger>(name, Vector3.zero, three, Vector2.zero, 1.2f, Shock), Indicator(name, three));
            case SPELL.Smite:
                return Cast<LinearSpell>(name, icon, OneTick<AoETrigger>(name, Vector3.zero, new Vector2(1.5f, 9), 0, Holy), Indicator(name));
            case SPELL.Genesis:
                return Cast<DraggableSpell>(name, icon, Genesis(name), Indicator(name));
            case SPELL.Revelation:
                return Cast<Spell>(name, icon, Revelation(name), null);
        }
        throw new ArgumentException("no spell " + id);
    }

    /// <summary>
    /// The spell itself: cost and cooldown come from its content when the HUD adds it.
    /// </summary>
    private static GameObject Cast<T>(string name, Sprite icon, GameObject anim, GameObject indicator) where T : Spell
    {
        GameObject root = Host.CreatePrefab(name);
        T spell = Build.Add<T>(root);
        Build.Set(spell, "icon", icon, "spellAnimPrefab", anim);
        if (indicator != null)
        {
            Build.Set(spell, "spellRangeIndicator", indicator);
        }
        return root;
    }

    /// <summary>
    /// The drag casts' marker under the finger; a multi-spell's points are its children.
    /// </summary>
    private static GameObject Indicator(string name, Vector3[] points = null)
    {
        GameObject root = Host.CreatePrefab(name + "Indicator");
        for (int i = 0; points != null && i < points.Length; i++)
        {
            Build.Object("Point" + (i + 1), root.transform).transform.localPosition = points[i];
        }
        Build.Add<SpellRangeIndicator>(root);
        return root;
    }

    /// <summary>
    /// The animation's root at position (tap casts land there), with its clip: it returns to the
    /// pool at the clip's end.
    /// </summary>
    private static GameObject Anim(string name, Vector3 position, float clip)
    {
        GameObject root = Host.CreatePrefab(name + "Anim");
        root.transform.position = position;
        if (clip > 0)
        {
            Build.Add<AnimAutoDestroy>(root);
            Build.Add<Animator>(root).AddEvent("AutoDestroy", null, clip);
        }
        return root;
    }

    /// <summary>
    /// A trigger object: a box (size) or a circle (radius), with the clip that arms it. Triggers switch
    /// themselves off after a hit or their lifetime, and a pooled copy wakes with them still off, so
    /// the clip keys the script on as it starts (after the cast has set the stats) and, for the one-hit
    /// kinds, the collider with it, whose coming on raises the hits; both go off again before the end.
    /// A travelling wave keeps its collider on; a ticking field ticks its own.
    /// </summary>
    private static T Trigger<T>(GameObject parent, string name, Vector3 local, Vector2 size, float radius, Color color, bool keyCollider, float end) where T : SpellTrigger
    {
        GameObject go = Build.Object(name, parent.transform);
        go.transform.localPosition = local;
        Collider2D collider;
        if (radius > 0)
        {
            collider = Build.Add<CircleCollider2D>(go);
            ((CircleCollider2D)collider).radius = radius;
        }
        else
        {
            collider = Build.Add<BoxCollider2D>(go);
            ((BoxCollider2D)collider).size = size;
        }
        T trigger = Build.Add<T>(go);
        Build.Set(trigger, "damageColor", color);
        trigger.enabled = false;
        collider.enabled = !keyCollider && !(trigger is MultiTickSpellTrigger);
        Animator clip = Build.Add<Animator>(go);
        clip.AddEvent(g => Key(g, true, keyCollider), null, 0);
        if (end > 0)
        {
            clip.AddEvent(g => Key(g, false, keyCollider), null, end);
        }
        return trigger;
    }

    private static void Key(GameObject go, bool on, bool collider)
    {
        foreach (SpellTrigger trigger in go.GetComponents<SpellTrigger>())
        {
            trigger.enabled = on;
        }
        foreach (Collider2D c in go.GetComponents<Collider2D>())
        {
            c.enabled = collider ? on : c.enabled;
        }
    }

    /// <summary>
    /// One hit on what the shape covers (an area, a burn, a freeze or a zap).
    /// </summary>
    private static GameObject OneTick<T>(string name, Vector3 position, Vector2 size, float radius, Color color) where T : OneTickSpellTrigger
    {
        GameObject root = Anim(name, position, 0.8f);
        T trigger = Trigger<T>(root, "Hit", Vector3.zero, size, radius, color, true, 0.5f);
        Effects(trigger, color);
        Build.Set(Build.Add<SpellTriggerManager>(root), "spellTrigger", new List<SpellTrigger> { trigger });
        return root;
    }

    /// <summary>
    /// The fixed parts of the burn and freeze (their strength and length come from the stats).
    /// </summary>
    private static void Effects(SpellTrigger trigger, Color color)
    {
        Build.Set(trigger, "lifeTime", 0.1f);
        if (trigger is FireballAoETrigger)
        {
            Build.Set(trigger, "dot", new DoTEffect { tickRate = 0.5f, statusEffectColor = color, damageColor = color });
        }
        if (trigger is IceShardAoETrigger)
        {
            Build.Set(trigger, "freeze", new SlowEffect { percent = 1 });
        }
    }

    /// <summary>
    /// Several hits in turn (MultiSpellAnim), at points (for a multi drag cast, the indicator's).
    /// The manager M takes the stats to every trigger.
    /// </summary>
    private static GameObject Multi<M, T>(string name, Vector3 position, Vector3[] points, Vector2 size, float radius, Color color)
        where M : Component where T : OneTickSpellTrigger
    {
        float delay = 0.2f;
        GameObject root = Anim(name, position, 0.8f + delay * points.Length);
        List<T> triggers = new List<T>();
        List<GameObject> parts = new List<GameObject>();
        for (int i = 0; i < points.Length; i++)
        {
            T trigger = Trigger<T>(root, "Hit" + (i + 1), points[i], size, radius, color, true, 0.5f);
            Effects(trigger, color);
            triggers.Add(trigger);
            parts.Add(trigger.gameObject);
        }
        Build.Set(Build.Add<MultiSpellAnim>(root), "delayBetweenSpell", delay, "spell", parts);
        Build.Set(Build.Add<M>(root), "spellTrigger", triggers);
        return root;
    }

    /// <summary>
    /// A wall of wind from the finger's x that travels right, pushing each enemy once (Gale: lower
    /// enemies a little later).
    /// </summary>
    private static GameObject Travelling(string name, bool gale)
    {
        GameObject root = Anim(name, Vector3.zero, 1.2f);
        Vector2 size = new Vector2(1, 9);
        TravellingKnockbackTrigger trigger = gale
            ? Trigger<GaleKnockbackTrigger>(root, "Wave", Vector3.zero, size, 0, Wind, false, 0)
            : Trigger<TravellingKnockbackTrigger>(root, "Wave", Vector3.zero, size, 0, Wind, false, 0);
        Build.Set(trigger, "timeToReach", 0.6f, "target", new Vector3(gale ? 8 : 6, 0, 0));
        Build.Set(Build.Add<TravellingKnockbackTriggerManager>(root), "spellTrigger", new List<TravellingKnockbackTrigger> { trigger });
        return root;
    }

    /// <summary>
    /// Hits and pulls to its centre every tick while it spins.
    /// </summary>
    private static GameObject Tornado(string name)
    {
        GameObject root = Anim(name, Vector3.zero, 2.1f);
        TornadoAoETrigger trigger = Trigger<TornadoAoETrigger>(root, "Hit", Vector3.zero, Vector2.zero, 2f, Wind, false, 0);
        Build.Set(trigger, "col", trigger.GetComponent<Collider2D>(), "tickRate", 0.25f, "tickLifetime", 0.05f, "pullRate", 0.5f, "lifeTime", 2f);
        Build.Set(Build.Add<SpellTriggerManager>(root), "spellTrigger", new List<SpellTrigger> { trigger });
        return root;
    }

    /// <summary>
    /// A ticking, slowing field (MultiTickSlowTrigger) for the spell's duration.
    /// </summary>
    private static MultiTickSlowTrigger Slowing(GameObject root, Vector2 size, float radius)
    {
        MultiTickSlowTrigger trigger = Trigger<MultiTickSlowTrigger>(root, "Hit", Vector3.zero, size, radius, Holy, false, 0);
        Build.Set(trigger, "col", trigger.GetComponent<Collider2D>(), "tickRate", 0.5f, "tickLifetime", 0.05f, "lifeTime", 3f,
            "slow", new SlowEffect { duration = 1 });
        Build.Set(Build.Add<SpellTriggerManager>(root), "spellTrigger", new List<SpellTrigger> { trigger });
        return trigger;
    }

    /// <summary>
    /// Genesis: the clip's begin event switches the field on and times the despawn; the end event
    /// (after the 3 s the content gives) switches it off.
    /// </summary>
    private static GameObject Genesis(string name)
    {
        GameObject root = Anim(name, Vector3.zero, 0);
        MultiTickSlowTrigger trigger = Slowing(root, Vector2.zero, 2f);
        PooledObjectTimedDestroy pool = Build.Set(Build.Add<PooledObjectTimedDestroy>(root), "onEnable", false);
        Animator anim = Build.Add<Animator>(root);
        anim.AddEvent("OnBeginGenesis", null, 0.2f);
        anim.AddEvent("OnEndGenesis", null, 3.2f);
        Build.Set(Build.Add<GenesisSpellAnim>(root), "anim", anim, "spellTriggerManager", root.GetComponent<SpellTriggerManager>(),
            "spellTrigger", trigger, "pool", pool);
        return root;
    }

    /// <summary>
    /// Revelation: the begin event switches the field on; after the duration the script sets "End",
    /// whose clip switches it off and then returns the animation to its pool.
    /// </summary>
    private static GameObject Revelation(string name)
    {
        GameObject root = Anim(name, Field, 0);
        MultiTickSlowTrigger trigger = Slowing(root, FieldSize, 0);
        Animator anim = Build.Add<Animator>(root);
        anim.AddEvent("OnBeginRevelation", null, 0.2f);
        anim.AddEvent("OnEndRevelation", "End", 0.1f);
        anim.AddEvent("AutoDestroy", "End", 0.5f);
        Build.Set(Build.Add<RevelationSpellAnim>(root), "anim", anim, "spellTriggerManager", root.GetComponent<SpellTriggerManager>(),
            "spellTrigger", trigger);
        return root;
    }
}
