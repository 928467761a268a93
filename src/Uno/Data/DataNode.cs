using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Uno.Data
{
    /// <summary>
    /// A parsed document, read through Root. JSON comes in the XML form that .NET's JSON reader
    /// gives it: an element "root", each member an element of its name holding its value, with a
    /// "type" attribute (string, number, boolean, null, object, array; array items are "item").
    /// Malformed input throws XmlException.
    /// </summary>
    public class DataNode
    {
        public XElement Root { get; protected set; }

        public static DataNode ParseJson(string json)
        {
            using (var reader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(json), XmlDictionaryReaderQuotas.Max))
            {
                return new DataNode { Root = XElement.Load(reader) };
            }
        }
    }

    public class XmlDataNode : DataNode
    {
        public XmlDataNode(string xml)
        {
            Root = XElement.Parse(xml);
        }
    }
}
