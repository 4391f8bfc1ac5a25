/*
 * A store entry that sells an amount of a resource for rubies. SetContent takes fixed or
 * stage-scaled content and stores the type, amount and animation count, then writes the label.
 * GetValueString wraps that label in a color per resource. OnPurchase charges rubies, grants the
 * resource, saves and asks the linked ResourceBar to animate, so SetReBar must be called before
 * any purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ResourceStorePurchase : StorePurchase
{
    [SerializeField]
    protected TextMeshProUGUI descText;
    [SerializeField]
    private TextMeshProUGUI valueText;

    protected Resource purchaseType;
    protected ResourceBar reBar;
    private int value;
    protected int purchaseAnimCount = 0;

    public void SetContent(Resource purchaseType, ResourcePurchaseContent content)
    {
        this.purchaseType = purchaseType;
        iconImage.sprite = content.icon;
        descText.text = content.desc;
        SetCost(content.cost);
        SetValue(content.resource);
        purchaseAnimCount = content.purchaseAnimCount;
    }

    public void SetContent(Resource purchaseType, ScaledResourcePurchaseContent content)
    {
        this.purchaseType = purchaseType;
        iconImage.sprite = content.icon;
        descText.text = content.desc;
        SetCost(content.cost);
        switch (purchaseType)
        {
            // The scaled amount is read at maxStage - 1. Gold and elixir are also multiplied by
            // their skill multiplier and truncated, so a curve value of 200 with multiplier 1.5
            // gives 300.
            case Resource.GOLD: SetValue((int)(content.scaledResource.GetY(GameData.statistic.data.maxStage - 1) * GameData.GetSkillStat(SKILL.Gold_Multiplier))); break;
            case Resource.ELIXIR: SetValue((int)(content.scaledResource.GetY(GameData.statistic.data.maxStage - 1) * GameData.GetSkillStat(SKILL.Elixir_Multiplier))); break;
            default: SetValue((int)content.scaledResource.GetY(GameData.statistic.data.maxStage - 1)); break;
        }
        purchaseAnimCount = content.purchaseAnimCount;
    }

    protected void SetValue(int value)
    {
        this.value = value;
        // purchaseType must already be set, as both SetContent overloads do, because the label
        // depends on it.
        valueText.text = GetRawValueString();
    }

    public void SetReBar(ResourceBar reBar)
    {
        this.reBar = reBar;
    }

    protected string GetRawValueString()
    {
        switch (purchaseType)
        {
            case Resource.GOLD: return value + " Gold";
            case Resource.ELIXIR: return value + " Elixir";
            // The plural "s" is added only above 1: 1 Weapon Crate, 2 Weapon Crates, and 0 stays
            // singular.
            case Resource.CRATE: return value + " Weapon Crate" + GetPlural(value);
            case Resource.TICKET: return value + " Hero Ticket" + GetPlural(value);
            case Resource.RUBY: return value + " Rubies";
        }
        return string.Empty;
    }

    private static string GetPlural(int value)
    {
        return value > 1 ? "s" : string.Empty;
    }

    protected override string GetValueString()
    {
        switch (purchaseType)
        {
            // The color and bold tags are TextMeshPro rich text.
            case Resource.GOLD: return "<color=yellow><b>" + GetRawValueString() + "</b></color>";
            case Resource.ELIXIR: return "<color=#ff00ff><b>" + GetRawValueString() + "</b></color>";
            case Resource.CRATE: return "<color=green><b>" + GetRawValueString() + "</b></color>";
            case Resource.TICKET: return "<color=#ffa500><b>" + GetRawValueString() + "</b></color>";
            case Resource.RUBY: return "<color=red><b>" + GetRawValueString() + "</b></color>";
        }
        return string.Empty;
    }

    protected override void OnPurchase()
    {
        // A balance equal to the cost is enough; below it the purchase does nothing and gives no
        // feedback.
        if (GameData.resource.data.ruby >= cost)
        {
            Shop.SpendRuby(cost);
            Shop.AddResource(purchaseType, value);
            GameData.resource.Save();
            reBar.PurchaseAnim(transform.position, purchaseAnimCount);
        }
    }
}
