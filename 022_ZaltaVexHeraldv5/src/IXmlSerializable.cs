/*
 * Declares a pair of methods that write an object to XML and read it back.
 */
using System.Xml;

namespace ZaltaVex.Herald.v5 {
	public interface IXmlSerializable {
		void WriteToXml(XmlWriter writer);
		void ReadFromXml(XmlReader reader);
	}
}
