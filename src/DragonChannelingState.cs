/*
 * Wind-up before the breath. The scaling effect's ease-in time is set to channelTime and the
 * effect is then shown, after which the channel animation is triggered. Once channelTime has
 * passed, the dragon moves to the breath state, and exit hides the effect.
 */
using UnityEngine;

public class DragonChannelingState : EnemyState
{
    [SerializeField] float channelTime = 3f;

    [SerializeField] DragonBreathState nextState;

    float channelTimer;

    [SerializeField] EaseInScale channelAnim;

    public override void OnStateEnter()
    {
        base.OnStateEnter();

        channelAnim.easeInTime = channelTime;
        channelAnim.gameObject.SetActive(true);

        anim.SetTrigger("Channel");

        channelTimer = 0f;
    }

    public override void UpdateState()
    {
        channelTimer += Time.deltaTime;

        if(channelTimer > channelTime)
        {
            enemy.ChangeState(nextState);
        }
    }

    public override void OnStateExit()
    {
        channelAnim.gameObject.SetActive(false);
        base.OnStateExit();
    }
}
