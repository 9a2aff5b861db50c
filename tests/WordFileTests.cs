using System.Xml;
using Xunit;

public class WordFileTests
{
    [Fact]
    public void LoadFromTextReadsTheWordsAndRefusesADtd()
    {
        WordCollection words = WordCollection.LoadFromText("<WordCollection><Words><Word>cat</Word><Word>dog</Word></Words></WordCollection>");
        Assert.Equal(new[] { "cat", "dog" }, words.wordList);

        string withDtd = "<!DOCTYPE WordCollection [<!ENTITY e \"x\">]><WordCollection><Words><Word>&e;</Word></Words></WordCollection>";
        var error = Assert.ThrowsAny<System.Exception>(() => WordCollection.LoadFromText(withDtd));
        Assert.IsType<XmlException>(error.InnerException ?? error);
    }
}
