/*
 * Stores a TownAttr as its single itemFlagList of bools, read back with ReadArray<bool> into
 * either a new or a supplied instance.
 */
using UnityEngine;

public class ES2UserType_TownAttr : ES2Type
{
	public ES2UserType_TownAttr() : base(typeof(TownAttr)){}
	
	public override void Write(object obj, ES2Writer writer)
	{
		TownAttr data = (TownAttr)obj;
		writer.Write<bool>(data.itemFlagList);
	}
	
	public override object Read(ES2Reader reader)
	{
		TownAttr data = new TownAttr();
		Read(reader, data);
		return data;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		TownAttr data = (TownAttr)c;
		data.itemFlagList = reader.ReadArray<bool>();
	}
}
