/*
 * Serialises an ItemAttr as three ints: itemID, itemQty and itemCost. The one-argument Read
 * creates a new instance and fills it through the two-argument Read, which must mirror Write's
 * order.
 */
using UnityEngine;

public class ES2UserType_ItemAttr : ES2Type
{
	public ES2UserType_ItemAttr() : base(typeof(ItemAttr)){}
	
	public override void Write(object obj, ES2Writer writer)
	{
		ItemAttr data = (ItemAttr)obj;
		writer.Write<int>(data.itemID);
		writer.Write<int>(data.itemQty);
		writer.Write<int>(data.itemCost);
	}
	
	public override object Read(ES2Reader reader)
	{
		ItemAttr data = new ItemAttr();
		Read(reader, data);
		return data;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		ItemAttr data = (ItemAttr)c;
		data.itemID = reader.Read<int>();
		data.itemQty = reader.Read<int>();
		data.itemCost = reader.Read<int>();
	}
}
