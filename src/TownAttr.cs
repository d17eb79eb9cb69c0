/*
 * Holds a town's identity plus one price and one flag per item type. setItemPrice copies prices in
 * only when the lengths match; otherwise it logs and keeps the old prices.
 */
using UnityEngine;

[System.Serializable]
public class TownAttr
{
  public string townName { get; set; }
  public int townID { get; set; }
  public int spriteID { get; set; }

  int[] itemPriceList = new int[GameMgr.maxItemTypeNum];
  public bool[] itemFlagList = new bool[GameMgr.maxItemTypeNum];

  public int[] PriceList
  {
    get { return itemPriceList; }
    set { itemPriceList = value; }
  }

  public void setItemPrice(int[] price)
  {
    if (PriceList.Length != price.Length)
    {
      Debug.Log("price(" + price.Length + ") not equal to itemPriceList(" + PriceList.Length + ")");
      return;
    }

    for (int i=0; i < PriceList.Length; i++)
    {
      PriceList[i] = price[i];
    }
  }
}
