/*
 * Makes a spell that is aimed by dragging from its HUD button. Pressing the button arms it, and
 * leaving the button while the mouse is held shows a range indicator. Releasing the mouse casts at
 * the indicator's position and rotation. Coming back over the button before release cancels the
 * cast.
 */
using UnityEngine;

public class DraggableSpell : Spell
{
    /// <summary>
    /// Null is idle, Dragging shows the indicator and casts on release, and Cancel is armed but
    /// over the button and casts nothing.
    /// </summary>
    private enum DraggableSpellState { Null, Dragging, Cancel }
    [SerializeField] private GameObject spellRangeIndicator;

    protected GameObject indicator;
    private DraggableSpellState state;

    protected override void Start()
    {
        base.Start();
        indicator = Instantiate(spellRangeIndicator, transform);
        SetState(DraggableSpellState.Null);
    }

    private void SetState(DraggableSpellState state)
    {
        this.state = state;
        indicator.SetActive(state == DraggableSpellState.Dragging);
    }

    /// <summary>
    /// A cooldown applied mid-drag, by a cast or by anything else, drops the drag and hides the
    /// indicator.
    /// </summary>
    public override void PutOnCooldown(float cooldownScale = 1)
    {
        base.PutOnCooldown(cooldownScale);
        if (state == DraggableSpellState.Dragging)
        {
            SetState(DraggableSpellState.Null);
        }
    }

    public override void OnPointerDownHUD()
    {
        // Starts in Cancel because the pointer is still over the button.
        if (CanUseSpell())
        {
            SetState(DraggableSpellState.Cancel);
        }
    }

    public override void OnPointerEnterHUD()
    {
        if (Input.GetMouseButton(0))
        {
            if (state == DraggableSpellState.Dragging)
            {
                SetState(DraggableSpellState.Cancel);
            }
        }
    }

    public override void OnPointerExitHUD()
    {
        if (Input.GetMouseButton(0))
        {
            if (state == DraggableSpellState.Cancel)
            {
                SetState(DraggableSpellState.Dragging);
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        if (Input.GetMouseButtonUp(0))
        {
            switch (state)
            {
                case DraggableSpellState.Dragging:
                    UseSpell(indicator.transform);
                    SetState(DraggableSpellState.Null);
                    break;
                case DraggableSpellState.Cancel:
                    SetState(DraggableSpellState.Null);
                    break;
            }
        }
    }
}
