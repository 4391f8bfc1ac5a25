using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The shop's one queue of unlock animations. They play one at a time: tabs first, then stats,
/// spells and buttons, each kind in the order queued, so a tab is revealed before its rows.
/// </summary>
public class UnlockAnimQueue : MonoBehaviour
{
    [SerializeField]
    private TabUnlockAnim tabAnim;
    [SerializeField]
    private StatUnlockAnim statAnim;
    [SerializeField]
    private SpellUnlockAnim spellAnim;
    [SerializeField]
    private ButtonUnlockAnim buttonAnim;

    private Queue<ShopTabButton> tabQueue = new Queue<ShopTabButton>();
    private Queue<StatUI> statQueue = new Queue<StatUI>();
    private Queue<SpellUI> spellQueue = new Queue<SpellUI>();
    private Queue<UnlockableButton> buttonQueue = new Queue<UnlockableButton>();

    private bool playing = false;
    private bool finished = false;
    private UnityEvent onAnimEnd = new UnityEvent();

    public void QueueTabAnim(ShopTabButton tab)
    {
        tabQueue.Enqueue(tab);
    }

    public void QueueStatAnim(StatUI stat)
    {
        statQueue.Enqueue(stat);
    }

    public void QueueSpellAnim(SpellUI spell)
    {
        spellQueue.Enqueue(spell);
    }

    public void QueueButtonAnim(UnlockableButton button)
    {
        buttonQueue.Enqueue(button);
    }

    /// <summary>
    /// True while more animations wait after the one playing.
    /// </summary>
    public bool IsQueuing()
    {
        return tabQueue.Count + statQueue.Count + spellQueue.Count + buttonQueue.Count > 0;
    }

    public void BeginAnim()
    {
        if (!playing)
        {
            PlayNext();
        }
    }

    /// <summary>
    /// Runs the action once the queue has played out, at once if it already has.
    /// </summary>
    public void AddOnAnimEnd(UnityAction action)
    {
        if (finished)
        {
            action();
        }
        else
        {
            onAnimEnd.AddListener(action);
        }
    }

    public void OnAnimClosed()
    {
        PlayNext();
    }

    private void PlayNext()
    {
        playing = true;
        if (tabQueue.Count > 0)
        {
            tabAnim.Play(tabQueue.Dequeue(), this);
        }
        else if (statQueue.Count > 0)
        {
            statAnim.Play(statQueue.Dequeue(), this);
        }
        else if (spellQueue.Count > 0)
        {
            spellAnim.Play(spellQueue.Dequeue(), this);
        }
        else if (buttonQueue.Count > 0)
        {
            buttonAnim.Play(buttonQueue.Dequeue(), this);
        }
        else
        {
            playing = false;
            finished = true;
            onAnimEnd.Invoke();
            onAnimEnd.RemoveAllListeners();
        }
    }
}
