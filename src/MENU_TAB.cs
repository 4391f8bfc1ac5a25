/// <summary>
/// The shop's tabs in Shop.Tab order; NUM_IDS sizes the saved tab unlocks.
/// </summary>
public enum MENU_TAB
{
    PLAYER, SPELL, WEAPON, HELPER, TREE, NUM_IDS
}
