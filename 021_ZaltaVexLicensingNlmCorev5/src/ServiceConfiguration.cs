/*
 * Holds the server settings as a data-contract struct and converts them to and from one XML
 * element whose attributes are the seven fields. WriteToXml writes every field, while ReadFromXml
 * overwrites only the fields whose attributes are present. ToXmlString and FromXmlString wrap
 * these two methods around strings. ReadFromXml changes this value in place, so FromXmlString
 * fills a local copy and then returns it.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using ZaltaVex.Licensing.Nlm.v5;

namespace ZaltaVex.Licensing.Nlm.Core.v5 {
	// ========================================================
	[DataContract]
	public struct ServiceConfiguration {
		// ========================================================
		[DataMember]
		public TimeSpan MaxCheckoutLength;
		[DataMember]
		public TimeSpan MaxAllowedCheckoutLength;
		[DataMember]
		public TimeSpan HeartbeatInterval;
		[DataMember]
		public int Port;
		[DataMember]
		public TimeSpan DeadConnectionTimeout;
		[DataMember]
		public TimeSpan MinAllowedDeadConnectionTimeout;
		[DataMember]
		public int ReservedMachines;

		/// <summary>
		/// Writes the serialized values of ServiceConfiguration to an XML stream
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void WriteToXml(XmlWriter writer) {
			// A null writer throws at once, before anything is written.
			if (writer == null)
				throw new ArgumentNullException("writer");

			// Every setting is stored as an attribute of this single element, with no child nodes.
			writer.WriteStartElement("ServiceConfiguration");

			writer.WriteAttributeString("Port", this.Port.ToString());
			// TimeSpan uses its invariant form here, so 90 minutes is written as "01:30:00" and 1
			// day 2 hours as "1.02:00:00"; TimeSpan.Parse reads both back.
			writer.WriteAttributeString("MaxCheckoutLength", this.MaxCheckoutLength.ToString());
			writer.WriteAttributeString("MaxAllowedCheckoutLength", this.MaxAllowedCheckoutLength.ToString());
			writer.WriteAttributeString("HeartbeatInterval", this.HeartbeatInterval.ToString());
			writer.WriteAttributeString("DeadConnectionTimeout", this.DeadConnectionTimeout.ToString());
			writer.WriteAttributeString("MinAllowedDeadConnectionTimeout", this.MinAllowedDeadConnectionTimeout.ToString());
			writer.WriteAttributeString("ReservedMachines", this.ReservedMachines.ToString());

			writer.WriteEndElement();
		}
		
		// ========================================================
		/// <summary>
		/// Reads the serialized values of ServiceConfiguration from an XML stream
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void ReadFromXml(XmlReader reader) {
			// ========================================================	
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Moves past whitespace and declarations to the element, so that GetAttribute reads
			// that element's attributes.
			reader.MoveToContent();

			// Each attribute is optional, and a missing one leaves the field at its current value;
			// text that does not parse makes Int32.Parse or TimeSpan.Parse throw a
			// FormatException.
			var analysis = reader.GetAttribute("Port");
			if (analysis != null) this.Port = Int32.Parse(analysis);
			analysis = reader.GetAttribute("MaxCheckoutLength");
			if (analysis != null) this.MaxCheckoutLength = TimeSpan.Parse(analysis);
			analysis = reader.GetAttribute("MaxAllowedCheckoutLength");
			if (analysis != null) this.MaxAllowedCheckoutLength = TimeSpan.Parse(analysis);
			analysis = reader.GetAttribute("HeartbeatInterval");
			if (analysis != null) this.HeartbeatInterval = TimeSpan.Parse(analysis);
			analysis = reader.GetAttribute("DeadConnectionTimeout");
			if (analysis != null) this.DeadConnectionTimeout = TimeSpan.Parse(analysis);
			analysis = reader.GetAttribute("MinAllowedDeadConnectionTimeout");
			if (analysis != null) this.MinAllowedDeadConnectionTimeout = TimeSpan.Parse(analysis);
			analysis = reader.GetAttribute("ReservedMachines");
			if (analysis != null) this.ReservedMachines = Int32.Parse(analysis);

			reader.ReadEndElement();
		}

		/// <summary>
		/// Serializes this instance to XML and returns it as a string.
		/// </summary>
		/// <returns>The serialized XML representing this configuration.</returns>
		// ========================================================
		public string ToXmlString() {
			// ========================================================
			using (var writer = new StringWriter()) {
				// Flush pushes the buffered output into the StringWriter before its text is read,
				// and the text is read while both writers are still open.
				using (var xw = new XmlTextWriter(writer)) {
					this.WriteToXml(xw);
					xw.Flush();
					return writer.ToString();
				}
			}
		}

		/// <summary>
		/// Creates a ServiceConfiguration from a serialized XML string.
		/// </summary>
		/// <param name="xml">The serialized XML that represents a ServiceConfiguration.</param>
		/// <returns>A ServiceConfiguration created from the serialized XML</returns>
		// ========================================================
		public static ServiceConfiguration FromXmlString(string xml) {
			// ========================================================
			var value = new ServiceConfiguration();
			// A null or empty string gives the default struct, with zero ports, zero counts and
			// zero-length time spans.
			if (xml == null || xml.Length == 0)
				return value;

			// The string is parsed as an element fragment with no parser context.
			using (var reader = new XmlTextReader(xml, XmlNodeType.Element, null)) {
				// Any DTD in the input makes the reader throw instead of processing it.
				reader.DtdProcessing = DtdProcessing.Prohibit;
				value.ReadFromXml(reader);
			}
			return value;
		}

	}
}
