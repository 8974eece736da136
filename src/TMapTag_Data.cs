using System.Xml.Serialization;

// A named spot of a map (where a warp puts the player), in world units.
public class TMapTag_Data {
	[XmlAttribute] public int Id;
	[XmlAttribute] public float X;
	[XmlAttribute] public float Y;
}
