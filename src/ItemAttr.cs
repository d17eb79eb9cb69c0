/*
 * Tracks an item's held quantity and total cost. Both methods use the quantity's absolute value,
 * so addQty(-3, 10) adds 3 units and 30 cost.
 */
using UnityEngine;

[System.Serializable]
public class ItemAttr
{
  public int itemID;

  public int itemQty;
  public int itemCost;

  public void addQty(int qty, int unitPrice)
  {
    if (qty < 0)
    {
      qty = -qty;
    }

    itemQty += qty;
    itemCost += qty * unitPrice;
  }

  public void reduceQty(int qty, int unitPrice)
  {
    if (qty < 0)
    {
      qty = -qty;
    }

    itemQty -= qty;
    itemCost -= qty * unitPrice;
  }
}
