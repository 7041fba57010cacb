using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Saves packets and game states as XML text, and reads them back.
/// </summary>
public static class XMLSerializeExtensions
{
    public static string XMLSerialize_ToString<T>(this T value)
    {
        using (var writer = new StringWriter())
        {
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }
    }

    public static T XMLDeserialize_ToObject<T>(this string xml)
    {
        if (string.IsNullOrEmpty(xml)) return default(T);
        using (var reader = new StringReader(xml))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
