using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.IO.Compression;
using Elrora.Shared;

namespace ZaltaVex.CodeVeil.Core.v5 {
    
    public class TypeObfuscationMapEntry : ObfuscationMapEntry
	{
		internal TypeObfuscationMapEntry(): base() { }
		
		public TypeObfuscationMapEntry(string originalValue, ObfuscationMapEntryTypes type)
			: base(originalValue, type)
		{
		}
		
		public string GetSignature(bool full, bool obfuscated)
		{
            return null;
		}
	}

    // ///////////////////////////////////////////////////////////////////////
    // 
    // 	Classes
    // 

    public class ProjectMap
    {
        /// <summary>
        /// Batches in insertion or file order. Lookups scan in this order, so earlier batches win
        /// in the single-result GetByName.
        /// </summary>
        internal readonly List<BatchMapEntry> batchList = new List<BatchMapEntry>();
        /// <summary>
        /// Written both as the root element's version attribute and as the last header byte of a
        /// compressed save.
        /// </summary>
        internal PpmVersion formatVersion;
        internal string sourcePath;

        // ///////////////////////////////////////////////////////////////////////
        // 
        // 	Constructors
        // 

        public ProjectMap()
        {
        }

        // ///////////////////////////////////////////////////////////////////////
        // 
        // 	Properties
        // 

		public IList<BatchMapEntry> Batches
		{
			get
			{
				return this.batchList;
			}
		}

        public PpmVersion Version
        {
            get
            {
                return this.formatVersion;
            }
            set
            {
                this.formatVersion = value;
            }
        }

        public string Location
        {
            get
            {
                return this.sourcePath;
            }
            set
            {
                this.sourcePath = value;
            }
        }

        // ///////////////////////////////////////////////////////////////////////
        // 
        // 	Methods
        // 

        public void WriteToXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteStartElement("ProjectMap");
            // Writes the enum's text form, which ReadFromXml parses back with Enum.Parse.
            writer.WriteAttributeString("version", this.formatVersion.ToString());

            foreach (BatchMapEntry batch in this.batchList)
                batch.WriteToXml(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads one ProjectMap element and its BatchMap children, replacing the current batches. A
        /// missing version attribute means Version1, and an unparsable one is reported as an
        /// EncodingException.
        /// </summary>
        public void ReadFromXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("stream");

            this.batchList.Clear();
            this.formatVersion = PpmVersion.Version1;	// Legacy version
            reader.MoveToContent();
            if (reader.Name != "ProjectMap")
                throw new EncodingException("Stream is not a valid CodeVeil PPM");

            string s = reader.GetAttribute("version");
            if (s != null)
            {
                try
                {
                    this.formatVersion = (PpmVersion)Enum.Parse(typeof(PpmVersion), s);
                }
                catch (ArgumentException ex)
                {
                    throw new EncodingException("Stream is not a valid CodeVeil PPM", ex);
                }
            }

            // An empty root element has no end tag, so a single Read moves past it and the map
            // stays empty.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.Read();
            // IsStartElement skips whitespace. Each BatchMap child reads itself through its own
            // end tag, and the first node that is not a start element, the root's end tag, is
            // consumed and ends the loop.
            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    if (reader.Name != "BatchMap")
                        throw new EncodingException("Stream is not a valid CodeVeil PPM");
                    BatchMapEntry entry = new BatchMapEntry();
                    entry.ReadFromXml(reader);
                    this.batchList.Add(entry);
                }
                else
                {
                    reader.Read();
                    break;
                }
            }
        }

		/// <summary>
		/// Gives the earliest and latest batch dates; with no batches both come back as MinValue.
		/// For batches dated D1 and a later D2, from is D1 and to is D2.
		/// </summary>
		public void GetBatchDateRange(out DateTime from, out DateTime to)
		{
			from = DateTime.MinValue;
			to = DateTime.MinValue;

            foreach (BatchMapEntry batch in this.Batches)
            {
                // MinValue stands for "nothing found yet", so the first batch always sets from.
                if (batch.Date < from || from == DateTime.MinValue)
					from = batch.Date;
                if (batch.Date > to)
                    to = batch.Date;
            }
        }

        /// <summary>
        /// Files a map under the batch for referenceDate with its time of day dropped, creating
        /// that batch when none matches. An earlier map in that batch with the same ForAssembly
        /// value is replaced.
        /// </summary>
        public void AddObfuscationMap(ObfuscationMap map, DateTime referenceDate)
        {
            // Allow only one entry per assembly name per batch map

			BatchMapEntry batch = null;
			
			foreach (BatchMapEntry e in this.Batches)
				if (e.Date == referenceDate.Date)
				{
					batch = e;
					break;
				}
					
			if (batch == null)
			{
				batch = new BatchMapEntry();
				batch.Date = referenceDate.Date;
				this.Batches.Add(batch);
			}
            
            foreach (ObfuscationMap other in batch.Maps)
                if (other.ForAssembly == map.ForAssembly)
                {
                    // Leaving the loop right after Remove avoids going on with an enumeration of a
                    // list that has just changed, which List<T> rejects with
                    // InvalidOperationException.
                    batch.Maps.Remove(other);
                    break;
				}

			batch.Maps.Add(map);
        }

        /// <summary>
        /// Writes the XML, compressed unless uncompressed is true: in that case three marker bytes
        /// and one version byte go out raw and the rest passes through a DeflateStream. Any failure
        /// is wrapped in an EncodingException.
        /// </summary>
        public void Save(Stream stream, bool uncompressed)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            try
            {
                if (!uncompressed)
                {
                    byte[] header = new byte[] { 0x50, 0x50, 0x4D, 0x00 };
                    // The fourth byte carries formatVersion as its numeric value.
                    header[3] = (byte)this.formatVersion;
                    stream.Write(header, 0, 4);
                    stream = new DeflateStream(stream, CompressionMode.Compress);
                }

                // UTF-8 without a byte order mark. Disposing the writer closes the stream chain
                // beneath it, which flushes the deflated data.
                using (XmlTextWriter xw = new XmlTextWriter(stream, new System.Text.UTF8Encoding(false)))
                {
                    // Only uncompressed output is indented, one tab per level.
                    if (uncompressed)
                    {
                        xw.Formatting = Formatting.Indented;
                        xw.Indentation = 1;
                        xw.IndentChar = '\t';
                    }

                    xw.WriteStartDocument();
                    this.WriteToXml(xw);
                }
            }
            catch (Exception ex)
            {
                throw new EncodingException("ProjectMap file couldn't be saved", ex);
            }
        }

        /// <summary>
        /// Creates or overwrites the file and records the path as Location only after a successful
        /// save. An EncodingException from the stream overload passes through without being wrapped
        /// again.
        /// </summary>
        public void Save(string path, bool uncompressed)
        {
            if (path == null || path.Length == 0)
                throw new ArgumentNullException("path");

            try
            {
                using (Stream stream = File.Create(path))
                    this.Save(stream, uncompressed);
                this.sourcePath = path;
            }
            catch (EncodingException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new EncodingException("ProjectMap file couldn't be saved", ex);
            }
        }

        public void Save(string path)
        {
            this.Save(path, false);
        }

        /// <summary>
        /// Reads the first four bytes. With the marker bytes and a zero fourth byte, the rest is
        /// inflated; the marker with any other fourth byte is rejected. Without the marker, the
        /// stream is moved back four bytes and read as plain XML, which needs a seekable stream.
        /// Location is cleared, and every failure comes out as an EncodingException.
        /// </summary>
        public void Load(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            
            this.sourcePath = null;

            try
            {
                byte[] h = new byte[4];
                stream.Read(h, 0, h.Length);

                if (h[0] == 0x50 && h[1] == 0x50 && h[2] == 0x4D)
                {
                    if (h[3] == 0x00)
                    {
                        stream = new DeflateStream(stream, CompressionMode.Decompress);
                    }
                    else
                        throw new EncodingException("Stream is not a valid CodeVeil PPM");
                }
                else
                    stream.Seek(-h.Length, SeekOrigin.Current);

                using (XmlTextReader xr = new XmlTextReader(stream))
                {
                    // A null resolver stops the reader from resolving external resources named in
                    // the document.
                    xr.XmlResolver = null;
                    this.ReadFromXml(xr);
                }
            }
            catch (Exception ex)
            {
                throw new EncodingException("ProjectMap file couldn't be read", ex);
            }
        }

        public void Load(string path)
        {
            if (path == null || path.Length == 0)
                throw new ArgumentNullException("path");

            try
            {
                using (Stream stream = File.OpenRead(path))
                    this.Load(stream);
                this.sourcePath = path;
            }
            catch (EncodingException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new EncodingException("ProjectMap file couldn't be read", ex);
            }
        }

        /// <summary>
        /// Returns the first entry found, scanning batches and then their maps in list order.
        /// MinValue as batchDate searches every batch; any other value searches only batches with
        /// exactly that date.
        /// </summary>
        public ObfuscationMapEntry GetByName(string name, ObfuscationMapEntryTypes types, bool obfuscated, bool bestEffort, DateTime batchDate)
        {
            foreach (BatchMapEntry batch in this.Batches)
            {
                if (batchDate != DateTime.MinValue && batch.Date != batchDate)
                    continue;

                foreach (ObfuscationMap map in batch.Maps)
                {
                    ObfuscationMapEntry entry = map.GetByName(name, types, obfuscated, bestEffort);
                    if (entry != null)
                        return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Gathers one entry from each matching map. With fromDate unset, every batch is searched;
        /// with only fromDate set, only batches of exactly that date; with both set, batches dated
        /// from fromDate through toDate inclusive.
        /// </summary>
        public ObfuscationMapEntry[] GetByName(string name, ObfuscationMapEntryTypes types, bool obfuscated, bool bestEffort, DateTime fromDate, DateTime toDate)
        {
			List<ObfuscationMapEntry> entries = new List<ObfuscationMapEntry>();

            foreach (BatchMapEntry batch in this.batchList)
            {
				// && binds tighter than ||, so the inner test reads as (end set and date outside
				// the range) or (no end and date differs).
				if (fromDate != DateTime.MinValue && (toDate != DateTime.MinValue && (batch.Date < fromDate || batch.Date > toDate) || (toDate == DateTime.MinValue && batch.Date != fromDate)))
                    continue;

                foreach (ObfuscationMap map in batch.Maps)
                {
                    ObfuscationMapEntry entry = map.GetByName(name, types, obfuscated, bestEffort);
                    if (entry != null)
                        entries.Add(entry);
                }
            }

            return entries.ToArray();
        }
    }
	
	
    public class BatchMapEntry
    {
        /// <summary>
        /// New batches default to today's date; ReadFromXml resets it to MinValue when the element
        /// has no date attribute.
        /// </summary>
        internal DateTime batchDate = DateTime.Today;
        internal readonly List<ObfuscationMap> mapList = new List<ObfuscationMap>();

        public BatchMapEntry()
        {
        }

        public DateTime Date
        {
            get
            {
                return this.batchDate;
            }
            set
            {
                this.batchDate = value;
            }
        }

        public IList<ObfuscationMap> Maps
        {
            get
            {
                return this.mapList;
            }
        }

        public void WriteToXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteStartElement("BatchMap");
            // The current culture's short date pattern "d" is used here and by ParseExact in
            // ReadFromXml, so reading succeeds when both run under cultures with the same pattern;
            // the time of day is not written.
            writer.WriteAttributeString("date", this.batchDate.ToString("d"));

            foreach (ObfuscationMap map in this.mapList)
                map.WriteToXml(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Mirrors ProjectMap.ReadFromXml one level down: it replaces the maps with the Assembly
        /// children read and consumes the BatchMap end tag before returning.
        /// </summary>
        public void ReadFromXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("stream");

            this.mapList.Clear();
            this.batchDate = DateTime.MinValue;
            reader.MoveToContent();
            if (reader.Name != "BatchMap")
                throw new EncodingException("Stream is not a valid CodeVeil PPM");

            string s = reader.GetAttribute("date");
            // ParseExact throws FormatException for text that does not fit the pattern, and
            // ProjectMap.Load wraps that in an EncodingException.
            if (s != null)
                this.batchDate = DateTime.ParseExact(s, "d", null);

            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.Read();
            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    if (reader.Name != "Assembly")
                        throw new EncodingException("Stream is not a valid CodeVeil PPM");
                    ObfuscationMap map = new ObfuscationMap();
                    map.ReadFromXml(reader);
                    this.mapList.Add(map);
                }
                else
                {
                    reader.Read();
                    break;
                }
            }
        }
    }
}
