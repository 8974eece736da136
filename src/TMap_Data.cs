/*
 * Describes one map entry from Game_Data.xml. Its id, name and music number are attributes, and
 * each object list holds repeated child elements with no wrapper element, so a map with two doors
 * has two "Door" children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

// One map of Game_Data.xml: its name, music and the objects its containers build.
public class TMap_Data {
	[XmlAttribute] public int Id;
	[XmlAttribute] public string Name;
	[XmlAttribute] public int Bgm_No;
	[XmlElement("Actor")] public List<TMapObj_Data> Actors=new List<TMapObj_Data>();
	[XmlElement("Door")] public List<TMapObj_Data> Doors=new List<TMapObj_Data>();
	[XmlElement("Treasure")] public List<TMapObj_Data> Treasures=new List<TMapObj_Data>();
	[XmlElement("Event")] public List<TMapObj_Data> Events=new List<TMapObj_Data>();
	[XmlElement("Area")] public List<TMapObj_Data> Areas=new List<TMapObj_Data>();
	[XmlElement("Top")] public List<TMapObj_Data> Tops=new List<TMapObj_Data>();
	[XmlElement("Act_Tag")] public List<TMapObj_Data> Act_Tags=new List<TMapObj_Data>();
	/// <summary>
	/// Tags have their own data type, unlike the other object lists.
	/// </summary>
	[XmlElement("Tag")] public List<TMapTag_Data> Tags=new List<TMapTag_Data>();
}
