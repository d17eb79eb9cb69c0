/*
 * Saves and loads a CrewAttr as crewID, the exStats array and rarity, in that order. Read must
 * consume the fields in the same order that Write emits them, or every later value shifts.
 */
using UnityEngine;

public class ES2UserType_CrewAttr : ES2Type
{
	public ES2UserType_CrewAttr() : base(typeof(CrewAttr)){}
	
	public override void Write(object obj, ES2Writer writer)
	{
		CrewAttr data = (CrewAttr)obj;
		writer.Write<int>(data.crewID);
		writer.Write<int>(data.exStats);
		writer.Write<int>(data.rarity);
	}
	
	public override object Read(ES2Reader reader)
	{
		CrewAttr data = new CrewAttr();
		Read(reader, data);
		return data;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		CrewAttr data = (CrewAttr)c;
		data.crewID = reader.Read<int>();
		data.exStats = reader.ReadArray<int>();
		data.rarity = reader.Read<int>();
	}
}
