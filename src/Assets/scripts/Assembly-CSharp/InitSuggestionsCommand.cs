/*
 * Initializes SuggestionManager, adds eleven tips, and reports SUCCESS. Each tip gets an empty
 * objective array and the argument 1f. A private helper looks up a shop item across MenuManager's
 * menu groups by matching its varName.
 */
using UnityEngine;

public class InitSuggestionsCommand : AbstractCommand
{
    public InitSuggestionsCommand()
        : base()
    {
    }

    public override void Execute()
    {
        SuggestionManager.Instance.Initialize();
        // Each new ObjectiveTarget[0] gives a tip no objectives, and all eleven tips pass the same
        // 1f.
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_01_ENEMY_STAFF", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_02_PETRIFY", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_03_BRICK_ZAPPERS", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_04_STEADY_BUILDING", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_05_WIDER_BUILDING", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_07_FLAT_SURFACE", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_08_SHAPE_SHIFTER", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_09_WIND", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_10_CHECKPOINT_LIFE", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_11_WARDROBE", new ObjectiveTarget[0]), 1f);
        SuggestionManager.Instance.AddTip(new Suggestion("SUGGESTION_12_MAGIC_UPGRADE", new ObjectiveTarget[0]), 1f);
        _CommandDone(AbstractCommand.SUCCESS);
    }

    /// <summary>
    /// Returns the first ShopItem, scanning groups and then their items in order, whose varName
    /// equals id. Returns null when nothing matches or the groups contain no shop items. Matching
    /// is exact string equality, so names that differ only in case do not match.
    /// </summary>
    private ShopItem _GetShopItemByVarName(string id)
    {
        // Iterate through menu group, then menu item to find the same var name.
        foreach (MenuGroup group in MenuManager.Instance.menuGroups)
        {
            foreach (DataItem menuItem in group.menuItems)
            {
                // The type test guards the cast, so other DataItem kinds are skipped instead of
                // throwing.
                if (menuItem is ShopItem)
                {
                    ShopItem shopItem = (ShopItem)menuItem;
                    if (shopItem.varName == id)
                    {
                        return shopItem;
                    }
                }
            }
        }

        return null;
    }
}
