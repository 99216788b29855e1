/*
 * Keeps item stock in PlayerPrefs under "Item_" plus the ID. It loads stock in Awake, spends it in
 * UseItem with a sound and an effect on the player, adds to it in BuyItem for lollys, and saves
 * after every change.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsManager : PersistentSingleton<ItemsManager>
{
    public List<Items> items;

    protected override void Awake()
    {
        base.Awake();
        foreach (Items item in items)
        {
            // With no saved value, the asset's own quantity is kept.
            item.Quantity = PlayerPrefs.GetInt("Item_" + item.ID, item.Quantity);
        }
    }

    public void UseItem(Items item)
    {
        // Without stock nothing happens: no sound, no effect and no save.
        if (item.Quantity <= 0)
        {
            return;
        }

        item.RemoveItem(1);
        item.PlayItemUse.Post(Player.Instance.gameObject);
        // Only these three IDs have an effect. Any other item is still consumed and its sound
        // still played.
        switch (item.ID)
        {
            case "MagicPowder":
                Player.Instance.ResetWeight();
                break;
            case "MagicPotion":
                Player.Instance.ResetScale();
                break;
            case "Benediction":
                Player.Instance.UsingBenediction();
                break;
        }
        SaveItems();
    }

    // Shop button: one item for its price in lollys, refused when they don't reach it.
    public void BuyItem(Items item)
    {
        if (LollysManager.Instance.Lollys < item.Price)
        {
            return;
        }

        LollysManager.Instance.AddLollys(-item.Price);
        // AddLollys only saves the total, so the text is refreshed here.
        LollysManager.Instance.SetLollys();
        item.AddItem(1);
        SaveItems();
    }

    public void ResetItems()
    {
        foreach (Items item in items)
        {
            item.Quantity = 0;
        }
        SaveItems();
    }

    private void SaveItems()
    {
        foreach (Items item in items)
        {
            PlayerPrefs.SetInt("Item_" + item.ID, item.Quantity);
        }
    }
}
