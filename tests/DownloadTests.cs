/*
 * Tests the download of words from a local copy of the server into XML stores. They also test
 * reading those words back, filtering them and deleting them. ServerFixture starts Server.build
 * once for the whole class, on a port the system picks. Each test loads the Download scene through
 * World, which gives it a fresh temporary folder. It then steps scene time until the log shows the
 * end. The helper items turns each stored Item into "id:value,value,…" from its child elements, so
 * one assertion can compare whole stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;
using static World;

/// <summary>The server stand-in, on a free loopback port.</summary>
public class ServerFixture : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port, and raising the log level to Warning drops the
    /// server's informational logging.
    /// </summary>
    public readonly WebApplication app = Server.build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
    public readonly string url;

    public ServerFixture()
    {
        app.StartAsync().Wait();
        // Only after StartAsync do the Urls hold the port that was actually bound, and the
        // trailing slash lets paths be appended.
        url = app.Urls.First() + "/";
    }

    public void Dispose()
    {
        app.StopAsync().Wait();
    }
}

public class DownloadTests : IClassFixture<ServerFixture>
{
    readonly ServerFixture server;

    public DownloadTests(ServerFixture server)
    {
        this.server = server;
    }

    /// <summary>
    /// Steps at most 50 waits of 0.1 s, so 5 s of scene time, stopping early once the log holds
    /// "Done" or "end error". The Loading object must be gone by then.
    /// </summary>
    static string download(string address, params string[] gmFields)
    {
        Program.useServer(address);
        load("Download", gmFields);
        for (int i = 0; i < 50 && !output.ToString().Contains("Done") && !output.ToString().Contains("end error"); i++)
            run("wait 0.1");
        Assert.Null(find("Loading"));
        return said();
    }

    static string[] items(string xmlName, string path = null)
    {
        // With no path given, reads persistentDataPath/xmlName.xml. An item with id 20 and
        // children lion, 2 and lion.png becomes "20:lion,2,lion.png".
        return XDocument.Load(path ?? Application.persistentDataPath + "/" + xmlName + ".xml").Root.Elements("Item")
            .Select(i => i.Attribute("id").Value + ":" + string.Join(",", i.Elements().Select(e => e.Value))).ToArray();
    }

    static string[] words(List<LevelData> list)
    {
        return list.Select(d => d.getWord()).ToArray();
    }

    [Fact]
    public void PictureWordsOfATagAreAppendedPageByPageAndReadBackUnderTenLetters()
    {
        // Four words are saved after the four items already in the store, and id 23 is not among
        // them. Reading back leaves out butterflies, which has eleven letters. With an exclusion
        // list, tree, zebra and crocodile are dropped as well.
        string log = download(server.url, "tag=medium", "level=2");
        Assert.Contains("Done 4", log);
        Assert.Equal(new[] { "20:lion,2,lion.png", "21:zebra,2,zebra.png", "22:crocodile,2,crocodile.png", "24:butterflies,2,butterflies.png" }, items("medium").Skip(4));
        Assert.Equal(new[] { "apple", "tree", "house", "lion", "zebra", "crocodile" }, words(ShareableData.Instance.getImageWord("medium")));
        Assert.Equal(new[] { "apple", "house", "lion" }, words(ShareableData.Instance.getImageWord("medium", new List<string> { "tree", "zebra", "crocodile" })));
    }

    [Fact]
    public void WordsOfALevelAndLengthAreAppendedAndReadBackByLength()
    {
        // Four-letter words of level 1 are added after the six items the store already holds.
        // Asking for length 4 returns the three stored four-letter words plus the new ones, while
        // length 3 minus sun leaves cat and dog.
        string log = download(server.url, "imageWords=false", "level=1", "count=4", "xmlName=words");
        Assert.Contains("Done 4", log);
        Assert.Equal(new[] { "10:tree,1,4", "11:moon,1,4", "12:star,1,4", "15:ship,1,4" }, items("words").Skip(6));
        Assert.Equal(new[] { "fish", "bird", "lamp", "tree", "moon", "star", "ship" }, words(ShareableData.Instance.ReadLevelDataFromXmlFile("words", "4")));
        Assert.Equal(new[] { "cat", "dog" }, words(ShareableData.Instance.ReadLevelDataFromXmlFile("words", "3", new List<string> { "sun" })));
        // Picture words carry no word_length, so only an empty length matches them.
        Assert.Empty(ShareableData.Instance.ReadLevelDataFromXmlFile("medium", "4"));
        Assert.Equal(4, ShareableData.Instance.ReadLevelDataFromXmlFile("medium", "").Count);
    }

    [Fact]
    public void AServerThatIsDownOrAnswersAnErrorSavesNothing()
    {
        // Nothing listens on loopback port 9, and the server does not answer the path "missing/"
        // with word data.
        foreach (string address in new[] { "http://127.0.0.1:9/", server.url + "missing/" })
        {
            string log = download(address, "imageWords=false", "count=4", "xmlName=words");
            Assert.Contains("end error", log);
            Assert.DoesNotContain("Done", log);
            // Each download starts in a new temporary folder, so an absent file means this attempt
            // wrote nothing.
            Assert.False(File.Exists(Application.persistentDataPath + "/words.xml"));
        }
    }

    [Fact]
    public void DeleteRemovesOnlyItsItemInTheEditorsStoreOrThePlayersCopy()
    {
        load("Download", "xmlName=none");
        string shipped = Application.dataPath + "/Resources/words.xml";
        Application.isEditor = true;
        // In the editor, the store under dataPath/Resources is edited in place, so item 2
        // disappears from the shipped copy.
        ShareableData.Instance.deleteXMLData("2", "words");
        Assert.Equal(new[] { "1", "3", "4", "5", "6" }, items("words", shipped).Select(i => i.Split(':')[0]));

        // A built player has no raw store under dataPath: the bundled one is copied to persistentDataPath on first use, then read and written there.
        Application.isEditor = false;
        // The copy made for the player already lacks item 2, and deleting item 1 there leaves four
        // items. The shipped file keeps its five.
        ShareableData.Instance.deleteXMLData("1", "words");
        Assert.Equal(new[] { "3", "4", "5", "6" }, items("words").Select(i => i.Split(':')[0]));
        Assert.Equal(5, items("words", shipped).Length);
        // Only dog is left at length 3, since cat was item 1.
        Assert.Equal(new[] { "dog" }, words(ShareableData.Instance.ReadLevelDataFromXmlFile("words", "3")));

        // Once the player's copy is gone, saving copies the bundled store again, with cat still in
        // it, and appends owl only to that copy.
        File.Delete(Application.persistentDataPath + "/words.xml");
        ShareableData.Instance.SaveLevelData(new LevelData { id = "9", word = "owl", id_level = "1", word_length = "3" }, "words");
        Assert.Equal(new[] { "cat", "dog", "owl" }, words(ShareableData.Instance.ReadLevelDataFromXmlFile("words", "3")));
        Assert.Equal(5, items("words", shipped).Length);
    }
}
