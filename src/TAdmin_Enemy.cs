using System.Xml.Serialization;

// A fixed enemy group of a scripted fight: its music and up to three enemies (0 = none).
public class TAdmin_Enemy {
	[XmlAttribute] public int Id;
	[XmlAttribute] public int Bgm_No;
	[XmlAttribute] public int Enemy_No_0;
	[XmlAttribute] public int Enemy_No_1;
	[XmlAttribute] public int Enemy_No_2;
}
