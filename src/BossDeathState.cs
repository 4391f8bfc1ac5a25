/*
 * Replaces the plain death with a timed sequence. The animator is frozen while three endless
 * coroutines run side by side: one sprays blood inside the collider box, one repeats the hit sound
 * and one shakes the sprite left and right. After deathAnimationTime a larger final splash
 * appears, the animator resumes and the inherited death handling runs; all coroutines on this
 * component are then stopped, which ends the loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossDeathState : EnemyDeathState
{
    [SerializeField] float deathAnimationTime = 3f;
    [SerializeField] float bloodSplatterRate = 0.025f;
    [SerializeField] float bloodSplatterAudioRate = 0.12f; 
    [SerializeField] float spasmSpeed = 2f;
    [SerializeField] float spasmWidth = 0.1f;
    [SerializeField] float bloodScale = 1f;
    [SerializeField] float finalBloodScale = 2f;

    protected override void OnDeathEnter()
    {
        // Clears any coroutines of this component, so a repeated entry cannot leave an earlier
        // sequence running next to the new one.
        StopAllCoroutines();
        StartCoroutine(DoAnimation());
    }

    IEnumerator DoAnimation()
    {
        anim.speed = 0f;

        StartCoroutine(DoBloodSpatter());
        StartCoroutine(DoBloodSpatterAudio());
        StartCoroutine(DoSpriteSpasm());

        yield return new WaitForSeconds(deathAnimationTime);

        // The final splash sits at the collider centre, offset by -0.01 in z from the boss, and
        // uses the larger finalBloodScale.
        ParticlesManager.GenerateBlood(this.transform.position + new Vector3(box.offset.x, box.offset.y, -0.01f), finalBloodScale);

        anim.speed = 1f;

        // The inherited death behaviour is delayed by the whole deathAnimationTime, because it
        // runs only after the wait.
        base.OnDeathEnter();
        // The three loops never end on their own, so this call is what stops them.
        StopAllCoroutines();
    }

    IEnumerator DoBloodSpatter()
    {
        Vector3 size = box.size;

        while (true)
        {
            // Each splash lands at a random point in the box: Range(-size, size) * 0.5 gives up to
            // half the width or height on either side of the box centre.
            ParticlesManager.GenerateBlood(this.transform.position + new Vector3(box.offset.x, box.offset.y)
                + new Vector3(UnityEngine.Random.Range(-size.x, size.x) * 0.5f, UnityEngine.Random.Range(-size.y, size.y) * 0.5f,
                -0.01f),
                bloodScale);
            yield return new WaitForSeconds(bloodSplatterRate);
        }
    }

    IEnumerator DoBloodSpatterAudio()
    {
        while(true)
        {
            enemy.OnHitAudio();
            yield return new WaitForSeconds(bloodSplatterAudioRate);
        }
    }

    IEnumerator DoSpriteSpasm()
    {
        bool right = true;
        // The bounds are fixed at the starting x, so the sprite swings around the spot where it
        // died; for example, x 5 with spasmWidth 0.1 gives 4.95 to 5.05, and a frame's step can go
        // slightly past either bound before the direction flips.
        float rightX = transform.position.x + spasmWidth * 0.5f;
        float leftX = transform.position.x - spasmWidth * 0.5f;

        while (true)
        {
            if (right)
            {
                transform.position += Vector3.right * Time.deltaTime * spasmSpeed;
                if(transform.position.x >= rightX)
                {
                    right = false;
                }
            }
            else
            {
                transform.position += Vector3.left * Time.deltaTime * spasmSpeed;
                if (transform.position.x <= leftX)
                {
                    right = true;
                }
            }

            yield return null;
        }
    }
}
