using UnityEngine;

public class DranoTroShopItemRenderer : ShopItemRenderer
{
    /// <summary>
    /// Returns no containers, so ShopListRenderer adds no UIDragScrollView to this item.
    /// </summary>
    public override GameObject[] GetColliderContainers()
    {
        // we don't need no srolly goodness
        return new GameObject[] { };
    }
}
