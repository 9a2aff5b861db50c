/*
 * Reads the word list straight from XML, without the game world: the master file must hold at
 * least 60 words of 3 to 7 letters, and saving it then reloading through LoadFromText must give
 * the same list in the same order.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

public class WordFileTests
{
    [Fact]
    public void TheShippedFileLoadsAndSavedWordsReadBack()
    {
        WordCollection master = WordCollection.LoadFromXml("master");
        Assert.True(master.wordList.Count >= 60);
        Assert.All(master.wordList, w => Assert.InRange(w.Length, 3, 7));

        string path = Path.GetTempFileName();
        master.SaveToXml(path);
        Assert.Equal(master.wordList, WordCollection.LoadFromText(File.ReadAllText(path)).wordList);
        File.Delete(path);
    }

    [Fact]
    public void LoadFromTextRefusesADtd()
    {
        // The inline DTD declares an entity, and loading must fail with an XmlException, thrown
        // directly or wrapped, rather than expand it.
        string withDtd = "<!DOCTYPE WordCollection [<!ENTITY e \"x\">]><WordCollection><Words><Word>&e;</Word></Words></WordCollection>";
        var error = Assert.ThrowsAny<System.Exception>(() => WordCollection.LoadFromText(withDtd));
        Assert.IsType<XmlException>(error.InnerException ?? error);
    }
}
