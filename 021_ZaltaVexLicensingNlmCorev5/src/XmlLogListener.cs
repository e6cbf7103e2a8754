using System;
using System.Text;
using System.Xml;
using System.IO;
using System.ServiceModel;

namespace ZaltaVex.Licensing.Nlm.Core.v5
{
    /// <summary>
    /// <see cref="NetworkLicenseLogListenerBase"/> subclass that writes log messages to a stream in XML format.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class XmlLogListener : NetworkLicenseLogListenerBase
    {
        internal XmlTextWriter xmlWriter;
        internal Stream outputStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlLogListener"/> class using the supplied <see cref="Stream"/>.
        /// </summary>
        /// <param name="stm">The <see cref="Stream"/>.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="stm"/> is a <b>null</b> reference.</exception>
        public XmlLogListener(Stream stm)
        {
            if (stm == null)
                throw new ArgumentNullException("stm");

            this.outputStream = stm;
            this.xmlWriter = new XmlTextWriter(stm, new UTF8Encoding(false))
            {
                Indentation = 1,
                IndentChar = '\t',
                Formatting = Formatting.Indented
            };
            xmlWriter.WriteStartDocument();

            xmlWriter.WriteStartElement("log");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlLogListener"/> class using a new <see cref="FileStream"/>
        /// </summary>
        /// <param name="filePath">The path of the file to create.</param>
        public XmlLogListener(string filePath) : this(new FileStream(filePath, FileMode.Create))
        {
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (this.xmlWriter == null)
                return;
            xmlWriter.WriteEndDocument();
            xmlWriter.Flush();
            this.xmlWriter = null;
        }

        /// <summary>
        /// Gets the <see cref="Stream"/> that the <see cref="XmlLogListener"/> is attached to.
        /// </summary>
        public Stream Stream { get { return this.outputStream; } private set { this.outputStream = value; } }

        /// <summary>
        /// Writes a <see cref="LogMessage"/> to the <see cref="Stream"/>.
        /// </summary>
        /// <param name="message">The log <see cref="LogMessage"/> to write.</param>
        protected override void Log(LogMessage message)
        {
            if (this.xmlWriter == null)
                throw new ObjectDisposedException("XmlLogListener");

            message.WriteToXml(xmlWriter);
            xmlWriter.Flush();
        }
    }
}
