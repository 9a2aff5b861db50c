/*
 * Reads and writes a flat list of word strings as XML of the form WordCollection > Words > Word.
 * It can load from a Resources text asset or from a string, and save to a file.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

[XmlRoot("WordCollection")]
public class WordCollection
{    
    [XmlArray("Words")]
    [XmlArrayItem("Word")]
    public List<string> wordList = new List<string>();

    public void SaveToXml(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(WordCollection));
        // FileMode.Create replaces any existing file at the path.
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }

    public static WordCollection LoadFromXml(string fileName)
    {
        // Looks for a TextAsset under Resources/XML; the name has no extension. The asset must
        // exist, because a null result makes ToString throw.
        TextAsset txtAsset=(TextAsset)Resources.Load("XML/"+fileName, typeof(TextAsset));
        StringReader reader = new StringReader(txtAsset.ToString());
        XmlSerializer serializer = new XmlSerializer(typeof(WordCollection));
        return serializer.Deserialize(reader) as WordCollection;
    }

    public static WordCollection LoadFromText(string text)
    {        
        XmlSerializer serializer = new XmlSerializer(typeof(WordCollection));
        XmlReaderSettings settings = new XmlReaderSettings();
        // With DTDs prohibited and no resolver, input that contains a DOCTYPE throws rather than
        // being processed.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        using (XmlReader xmlReader = XmlReader.Create(new StringReader(text), settings))
        {
            return serializer.Deserialize(xmlReader) as WordCollection;
        }
    }
}
