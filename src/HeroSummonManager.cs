/*
 * Sells hero summons. The single summon is free once per day and otherwise costs one ticket; the
 * ten-summon costs ten tickets. Without enough tickets the store opens on tab 3 instead. Each
 * summon draws an id from the pool, records it in HelperTab through QueueSummon, and gives it to
 * the reveal animation. freeSummonAvailable mirrors the daily freeSummoned flag; OnDailyReset sets
 * it, and a free summon clears it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HeroSummonManager : MonoBehaviour
{
    [SerializeField] private HeroRevealAnim revealAnim;
    [SerializeField] private HelperTab tab;
    [SerializeField] private HeroPool heroPool;
    private HeroDirectory directory;
    [SerializeField] private HeroSummonButton button1;
    [SerializeField] private HeroSummonButton button10;
    [SerializeField] private Canvas popupCanvas;
    [SerializeField] private TextMeshProUGUI timerText;

    [SerializeField] private CanvasEvents storePopup;
    [SerializeField] private Store store;
    private bool freeSummonAvailable = false;

    public void OnDailyReset()
    {
        button1.SetFree();
        timerText.text = "Free Summon <b>AVAILABLE</b>";
        freeSummonAvailable = true;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        directory = GameData.GetHeroDirectory();

        if (!GameData.dailies.data.freeSummoned)
        {
            OnDailyReset();
        }

        UpdateButtons();
    }

    protected void UpdateButtons()
    {
        // While a free summon is available, the single button keeps its free label and is not
        // switched back to showing a cost.
        if (!freeSummonAvailable)
        {
            button1.UpdateButton(1);    
        }
        
        button10.UpdateButton(10);
    }

    public void OnUpdate()
    {
        UpdateButtons();

        if (!freeSummonAvailable)
        {
            // The timer shows whole hours only, and only while the next reset is still in the
            // future.
            if (GameData.dailies.data.nextReset > DateTime.Now)
            {
                timerText.text = "Free Summon in <b>" + GameData.dailies.data.GetTimeTillNextReset().Hours + "h</b>";
            }
        }
    }

    public void SummonHero1()
    {
        // The free summon is used before any ticket is spent.
        if (!GameData.dailies.data.freeSummoned)
        {
            GameData.dailies.data.freeSummoned =true;
            GameData.dailies.Save();
            freeSummonAvailable = false;
        }
        else if (GameData.resource.data.ticket >= 1)
        {
            Shop.SpendTicket(1);
            GameData.resource.Save();
        }
        else
        {
            // show store screen
            storePopup.Enable();
            store.SetTab(3);
            return;
        }

        OnUpdate();
        OnSummonHero(1);
    }

    public void SummonHero10()
    {
        if (GameData.resource.data.ticket >= 10)
        {
            Shop.SpendTicket(10);
            GameData.resource.Save();
            UpdateButtons();
            OnSummonHero(10);
        }
        else
        {
            // show store screen
            storePopup.Enable();
            store.SetTab(3);
        }
    }

    protected void OnSummonHero(int count)
    {
        // The global Unity random generator is seeded again from the current clock ticks before
        // each batch.
        UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
        revealAnim.SetRevealCount(count);

        // Each draw is separate, so one batch can repeat an id; QueueSummon then levels that hero
        // up more than once.
        for (int i = 0; i < count; i++)
        {
            int id = heroPool.GetFromPool();
            tab.QueueSummon(id);

            revealAnim.SetHero(i, directory.Get(id).content.GetComponent<HeroContent>());
        }
        
        revealAnim.OnAnimBegin(true);
    }
}
