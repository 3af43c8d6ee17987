/*
 * Each public method opens the named XML file itself, so nothing is cached between calls and every
 * save reloads the file before appending. ReadLevelDataFromXmlFile and getImageWord turn the
 * root's Item children into LevelData lists. SaveLevelData and SaveImageData append one Item and
 * write the whole document back, and deleteXMLData removes Items by id. In a built player the
 * first call for a name copies the bundled TextAsset into persistentDataPath, and later calls read
 * and write that copy, so a changed bundled file does not replace a copy already made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads and appends level records held in XML files, in the editor's Assets or a built player's copy.
/// </summary>
public class ShareableData : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; GM and other callers reach the loader through it.
    /// </summary>
    public static ShareableData Instance;

    /// <summary>
    /// Returns the items whose word_length text equals word_count exactly, so "3" does not match
    /// "03", leaving out words already in doneList. For example, items CAT/3, HOUSE/5 and DOG/3
    /// with word_count "3" and doneList ["DOG"] give only CAT, in file order.
    /// </summary>
    public List<LevelData> ReadLevelDataFromXmlFile(string xml_name, string word_count, List<string> doneList=null)
    {
        List<LevelData> levelDatas = new List<LevelData>();

        XmlDocument doc = new XmlDocument();
        // With no resolver, DTDs or entities the file refers to are not fetched.
        doc.XmlResolver = null;

        // In the editor the file under Assets/Resources is read; a built player has no such file
        // and uses a writable copy in persistentDataPath.
        if (Application.isEditor)
        {
            doc.Load(Application.dataPath + "/Resources/" + xml_name + ".xml");
        }
        else
        {
            string path = Application.persistentDataPath + "/"+ xml_name + ".xml";
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo != null && fileInfo.Exists)
            {
                doc.Load(path);
            }
            else
            {
                // Falls back to the bundled TextAsset of the same name; if no such asset exists,
                // text is null and the next line throws.
                var text = (TextAsset)Resources.Load(xml_name, typeof(TextAsset));
                StringReader reader = new StringReader(text.text);
                doc.Load(reader);
                reader.Close();
                // Creates the file if it is missing; WriteAllText then fills it with the bundled
                // text, so the next call takes the branch above.
                var file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                file.Close();

                File.WriteAllText(fileInfo.FullName, text.text);
            }

        }

        // Takes the document's last top-level node as the root, which is the root element unless
        // something such as a comment follows it.
        XmlNode root = doc.LastChild;

        int count = root.ChildNodes.Count;

        for (int i = 0; i < count; i++)
        {
            XmlNode item = root.ChildNodes.Item(i);
            int childCount = item.ChildNodes.Count;
            string word = string.Empty;
            // Every child of the root needs an id attribute; without one, Attributes["id"] is null
            // and reading Value throws.
            string id = item.Attributes["id"].Value;
            string word_length = string.Empty;
            for (int j = 0; j < childCount; j++)
            {
                // Child names are matched case-insensitively, and when a tag repeats, the last one
                // wins. An item with no word_length keeps an empty string and matches only an
                // empty word_count.
                if (item.ChildNodes.Item(j).Name.ToLower() == "word_length".ToLower())
                {
                    word_length = item.ChildNodes.Item(j).InnerText;
                }
               
                if (item.ChildNodes.Item(j).Name.ToLower() == "word".ToLower())
                {
                    word = item.ChildNodes.Item(j).InnerText;
                }
            }

            if (word_length.Equals(word_count) )
            {
                LevelData levelData = new LevelData();
                levelData.setID( id);
                levelData.setWord(word);
                levelData.setWordLen(word_count);
                // doneList is matched on the word text, not the id, so a repeated word is skipped
                // under every id.
                if (doneList is null || !doneList.Contains(levelData.getWord()))
                {
                    levelDatas.Add(levelData);
                }
            }
        }

        return levelDatas;
    }

    /// <summary>
    /// Reads picture items and keeps words shorter than 10 characters: a 9-letter word is kept and
    /// a 10-letter one dropped. Unlike ReadLevelDataFromXmlFile, it does not filter on word_length.
    /// The doneList rule is the same.
    /// </summary>
    public List<LevelData> getImageWord(string xml_name, List<string> doneList = null)
    {
        List<LevelData> levelDatas = new List<LevelData>();

        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        if (Application.isEditor)
        {
            doc.Load(Application.dataPath + "/Resources/" + xml_name + ".xml");
        }
        else
        {
            string path = Application.persistentDataPath + "/" + xml_name + ".xml";
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo != null && fileInfo.Exists)
            {
                doc.Load(path);
            }
            else
            {
                var text = (TextAsset)Resources.Load(xml_name, typeof(TextAsset));
                StringReader reader = new StringReader(text.text);
                doc.Load(reader);
                reader.Close();
                var file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                file.Close();

                File.WriteAllText(fileInfo.FullName, text.text);
            }

        }

        // Same root choice and id requirement as ReadLevelDataFromXmlFile.
        XmlNode root = doc.LastChild;

        int count = root.ChildNodes.Count;

        for (int i = 0; i < count; i++)
        {
            XmlNode item = root.ChildNodes.Item(i);
            int childCount = item.ChildNodes.Count;
            string word = string.Empty;
            string id = item.Attributes["id"].Value;
            string image = string.Empty;
            string id_level = string.Empty;
            for (int j = 0; j < childCount; j++)
            {
                if (item.ChildNodes.Item(j).Name.ToLower() == "name".ToLower())
                {
                    image = item.ChildNodes.Item(j).InnerText;
                }

                if (item.ChildNodes.Item(j).Name.ToLower() == "word".ToLower())
                {
                    word = item.ChildNodes.Item(j).InnerText;
                }
                if (item.ChildNodes.Item(j).Name.ToLower() == "id_level".ToLower())
                {
                    id_level = item.ChildNodes.Item(j).InnerText;
                }
            }

            if (word.Length < 10)
            {
                LevelData levelData = new LevelData();
                levelData.setID(id);
                levelData.setWord(word);
                // The picture name is kept in the record's name field through setImage.
                levelData.setImage(image);

                if (doneList is null || !doneList.Contains(levelData.getWord()))
                {
                    levelDatas.Add(levelData);
                }
            }
        }

        return levelDatas;
    }

    void Awake()
    {
        // The last instance to wake is the one callers reach.
        Instance = this;
    }

    /// <summary>
    /// Appends one Item, carrying the record's id attribute and word, id_level and word_length
    /// children, to the end of the root, then saves. Nothing checks for an existing id, so saving
    /// the same record twice yields two Items.
    /// </summary>
    public void SaveLevelData(LevelData data, string xmlName)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        if (Application.isEditor)
        {
            doc.Load(Application.dataPath + "/Resources/" + xmlName + ".xml");
        }
        else
        {
            string path = Application.persistentDataPath + "/" + xmlName + ".xml";
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo != null && fileInfo.Exists)
            {
                doc.Load(path);
            }
            else
            {
                var text = (TextAsset)Resources.Load(xmlName, typeof(TextAsset));
                StringReader reader = new StringReader(text.text);
                doc.Load(reader);
                reader.Close();
                var file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                file.Close();

                File.WriteAllText(fileInfo.FullName, text.text);
            }
        }

        // Unlike the readers, appending uses DocumentElement, the actual root element.
        XmlNode root = doc.DocumentElement;
        XmlElement Item = doc.CreateElement("Item");
        Item.SetAttribute("id", data.getID());
        XmlElement word = doc.CreateElement("word");
        word.InnerText = data.getWord();
        Item.AppendChild(word);

        XmlElement id_level = doc.CreateElement("id_level");
        id_level.InnerText = data.getID_level();
        Item.AppendChild(id_level);

        XmlElement word_length = doc.CreateElement("word_length");
        word_length.InnerText = data.getWordLen();
        Item.AppendChild(word_length);

        // The new Item goes last, so the readers return items in the order they were saved.
        root.AppendChild(Item);

        // The save location follows the same split as the load, so edits in the editor
        // land in Assets/Resources.
        if (Application.isEditor)
        {
            doc.Save(Application.dataPath + "/Resources/" + xmlName + ".xml");
        }
        else
        {
            var file = new FileInfo(Application.persistentDataPath + "/" + xmlName + ".xml");
            doc.Save(file.FullName);
        }
    }

    /// <summary>
    /// Same append-and-save as SaveLevelData, except that the third child is name, holding the
    /// picture name from getImage, instead of word_length.
    /// </summary>
    public void SaveImageData(LevelData data, string xmlName)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;

        if (Application.isEditor)
        {
            doc.Load(Application.dataPath + "/Resources/" + xmlName + ".xml");
        }
        else
        {
            string path = Application.persistentDataPath + "/" + xmlName + ".xml";
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo != null && fileInfo.Exists)
            {
                doc.Load(path);
            }
            else
            {
                var text = (TextAsset)Resources.Load(xmlName, typeof(TextAsset));
                StringReader reader = new StringReader(text.text);
                doc.Load(reader);
                reader.Close();
                var file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                file.Close();

                File.WriteAllText(fileInfo.FullName, text.text);
            }
        }

        XmlNode root = doc.DocumentElement;
        XmlElement Item = doc.CreateElement("Item");
        Item.SetAttribute("id", data.getID());
        XmlElement word = doc.CreateElement("word");
        word.InnerText = data.getWord();
        Item.AppendChild(word);

        XmlElement id_level = doc.CreateElement("id_level");
        id_level.InnerText = data.getID_level();
        Item.AppendChild(id_level);

        XmlElement name = doc.CreateElement("name");
        name.InnerText = data.getImage();
        Item.AppendChild(name);

        root.AppendChild(Item);

        if (Application.isEditor)
        {
            doc.Save(Application.dataPath + "/Resources/" + xmlName + ".xml");
        }
        else
        {
            var file = new FileInfo(Application.persistentDataPath + "/" + xmlName + ".xml");
            doc.Save(file.FullName);
        }
    }

    /// <summary>
    /// Removes the Item with that id, loading and saving where SaveLevelData does.
    /// </summary>
    public void deleteXMLData(string id ,string xmlName)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        string path = Application.persistentDataPath + "/" + xmlName + ".xml";
        bool editor = Application.isEditor;
        if (editor)
            path = Application.dataPath + "/Resources/" + xmlName + ".xml";

        // In the editor the Resources file is loaded directly. In a player with no copy yet, the
        // bundled text is parsed, and the Save below creates the copy without the deleted items.
        if (editor || File.Exists(path))
            doc.Load(path);
        else
            doc.LoadXml(((TextAsset)Resources.Load(xmlName, typeof(TextAsset))).text);

        XmlNode root = doc.DocumentElement;
        // Walks backwards so that removing a node does not shift the indexes still to be visited.
        // Every Item with a matching id is removed, duplicates included.
        for (int i = root.ChildNodes.Count - 1; i >= 0; i--)
        {
            if (root.ChildNodes.Item(i).Attributes["id"].Value == id)
                root.RemoveChild(root.ChildNodes.Item(i));
        }
        // The save is unconditional, so the file is rewritten even when no id matched.
        doc.Save(path);
    }


    
}
