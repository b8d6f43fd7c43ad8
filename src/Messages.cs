using System.IO;
using System.Reflection;

namespace ControlDesk.BusNavigatorInterfacesCD
{
    /// <summary>
    /// The instrument data of the layouts: XML documents embedded in the assembly (folder Resources).
    /// </summary>
    internal static class Messages
    {
        /// <summary>Instrument rows of the TX message layouts.</summary>
        internal static string TXLayoutInstrument { get { return GetResource("TXLayoutInstrument.xml"); } }

        /// <summary>Instrument rows of the RX message layouts.</summary>
        internal static string RXLayoutInstrument { get { return GetResource("RXLayoutInstrument.xml"); } }

        /// <summary>Instrument rows of the LIN TX frame layouts.</summary>
        internal static string LINTXInstrument { get { return GetResource("LINTXInstrument.xml"); } }

        /// <summary>Instrument rows of the LIN RX frame layouts.</summary>
        internal static string LINRXLayoutInstrument { get { return GetResource("LINRXLayoutInstrument.xml"); } }

        /// <summary>Instrument rows of the TX status layouts.</summary>
        internal static string TXStatusLayout { get { return GetResource("TXStatusLayout.xml"); } }

        /// <summary>Instrument rows of the gateway layouts.</summary>
        internal static string GWInstruments { get { return GetResource("GWInstruments.xml"); } }

        /// <summary>
        /// Each property call reads the resource again; nothing is cached. The name must match the
        /// manifest resource name exactly.
        /// </summary>
        private static string GetResource(string resourceName)
        {
            // A name that matches no manifest resource gives a null stream, and the StreamReader
            // constructor then throws ArgumentNullException.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                // Disposing the reader also closes the underlying resource stream.
                return reader.ReadToEnd();
            }
        }
    }
}
