/*
 * Uses the same layout as the crew serializer: stickID, the exStats int array, then rarity.
 * Reordering Write without reordering Read the same way breaks loading of existing saves.
 */
using UnityEngine;

public class ES2UserType_StickAttr : ES2Type
{
	public ES2UserType_StickAttr() : base(typeof(StickAttr)){}
	
	public override void Write(object obj, ES2Writer writer)
	{
		StickAttr data = (StickAttr)obj;
		writer.Write<int>(data.stickID);
		writer.Write<int>(data.exStats);
		writer.Write<int>(data.rarity);
	}
	
	public override object Read(ES2Reader reader)
	{
		StickAttr data = new StickAttr();
		Read(reader, data);
		return data;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		StickAttr data = (StickAttr)c;
		data.stickID = reader.Read<int>();
		data.exStats = reader.ReadArray<int>();
		data.rarity = reader.Read<int>();
	}
}
