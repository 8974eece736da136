using System.Xml.Serialization;

// One object of a map in Game_Data.xml: X, Y in world units (areas: centre, W x H size).
public class TMapObj_Data {
	[XmlAttribute] public int Id;
	[XmlAttribute] public int Type;
	[XmlAttribute] public float X;
	[XmlAttribute] public float Y;
	[XmlAttribute] public float W;
	[XmlAttribute] public float H;
	[XmlAttribute] public int Dir;
}
