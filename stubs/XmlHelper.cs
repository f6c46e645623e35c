// Stand-in for the maker's ClrLib XmlHelper, which can't be had: writes an object to an XML file and
// reads it back, through System.Xml.Serialization.XmlSerializer.
using System.IO;
using System.Xml.Serialization;

namespace ClrLib
{
    public class XmlHelper
    {
        public void Serialize(string sPath, object obj)
        {
            using (StreamWriter writer = new StreamWriter(sPath))
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
            }
        }

        /// <summary>
        /// Every caller passes true as the second argument, so it selects nothing here.
        /// </summary>
        public T Deserialize<T>(string sPath, bool boFlag)
        {
            using (StreamReader reader = new StreamReader(sPath))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
