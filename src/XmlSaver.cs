using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Turns an object into XML text and back with XmlSerializer, and reads and writes that text as
/// a UTF-8 file.
/// </summary>
public class XmlSaver
{
    public string SerializeObject(object pObject, Type ty)
    {
        XmlSerializer xs = new XmlSerializer(ty);
        using (StringWriter sw = new StringWriter())
        {
            xs.Serialize(sw, pObject);
            return sw.ToString();
        }
    }

    public object DeserializeObject(string pXmlizedString, Type ty)
    {
        XmlSerializer xs = new XmlSerializer(ty);
        using (StringReader sr = new StringReader(pXmlizedString))
        {
            return xs.Deserialize(sr);
        }
    }

    public void CreateXML(string fileName, string thisData)
    {
        File.WriteAllText(fileName, thisData, Encoding.UTF8);
    }

    public string LoadXML(string fileName)
    {
        return File.ReadAllText(fileName, Encoding.UTF8);
    }

    public bool hasFile(string fileName)
    {
        return File.Exists(fileName);
    }
}
