/*
 * Asset for one shop item, holding its texts, icons, price, owned quantity and Wwise use event.
 * AddItem and RemoveItem change Quantity with no bounds.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Items")]
public class Items : ScriptableObject
{
    public string ID;
    public string Title;
    public string Description;
    public Sprite IconShop;
    public Sprite IconInventory;
    public int Price;
    public int Quantity;

    public AK.Wwise.Event PlayItemUse;

    public void AddItem(int amount)
    {
        Quantity += amount;
    }

    public void RemoveItem(int amount)
    {
        Quantity -= amount;
    }
}
