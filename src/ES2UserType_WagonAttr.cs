/*
 * Writes a WagonAttr as wagonUID, crntTown, then the crew list and the stick list, and reads them
 * back in that exact order. The list element types, CrewAttr and StickAttr, also have entries in
 * ES2Init's table.
 */
using UnityEngine;

public class ES2UserType_WagonAttr : ES2Type
{
	public ES2UserType_WagonAttr() : base(typeof(WagonAttr)){}
	
	public override void Write(object obj, ES2Writer writer)
	{
		WagonAttr data = (WagonAttr)obj;
		writer.Write<int>(data.wagonUID);
		writer.Write<int>(data.crntTown);
		writer.Write<CrewAttr>(data.crewList);
		writer.Write<StickAttr>(data.stickList);
	}
	
	public override object Read(ES2Reader reader)
	{
		WagonAttr data = new WagonAttr();
		Read(reader, data);
		return data;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		WagonAttr data = (WagonAttr)c;
		data.wagonUID = reader.Read<int>();
		data.crntTown = reader.Read<int>();
		data.crewList = reader.ReadList<CrewAttr>();
		data.stickList = reader.ReadList<StickAttr>();
	}
}
