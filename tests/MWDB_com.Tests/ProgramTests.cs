/*
 * Runs the MWDB_com program end to end as a user would: each test feeds typed answers through
 * Console.In, captures Console.Out, then checks the printed text and the files left in a temporary
 * working folder. xUnit creates a new instance for each test, so each test gets its own folder
 * from the field initializer, and Dispose deletes it afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

namespace MWDB_com.Tests
{
    /// <summary>
    /// Startet das Programm wie ein Benutzer: Antworten über die Konsole, in einem frischen Arbeitsordner.
    /// Alle Tests stehen in einer Klasse, damit sie nie gleichzeitig laufen.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        readonly string ordner = Directory.CreateTempSubdirectory("mwdb_").FullName;

        // Exten ID, Name, Band, Doppelband, ISBN 10, ISBN 13, Preis, Verlag, Typ, Standort, Bild, Inhaber ID, Taste zum beenden
        const string bandAntworten = "E1\nNaruto\n1\nneine\n3551762000\n9783551762009\n5.00\nEgmont Manga & Anime\nShonen\nRegal\nnaruto1.jpg\n11-22-33\n\n";

        /// <summary>
        /// Returns everything printed during one run; calling it twice in one test against the same
        /// folder acts as a restart.
        /// </summary>
        string Starte(string eingaben)
        {
            StringWriter ausgabe = new StringWriter();
            // Files the program creates with relative paths, such as inhaber.xml, land in the test
            // folder because of this.
            Directory.SetCurrentDirectory(ordner);
            Console.SetIn(new StringReader(eingaben));
            Console.SetOut(ausgabe);
            // The array holds one empty string[] as Main's args, and the target is null because
            // the entry point is static.
            Assembly.Load("MWDB_com").EntryPoint.Invoke(null, new object[] { new string[0] });
            return ausgabe.ToString();
        }

        public void Dispose()
        {
            Directory.Delete(ordner, true);
        }

        [Fact]
        public void InhaberID_wird_angelegt_und_beim_naechsten_Start_gelesen()
        {
            // Group 1 is the ID up to the first whitespace; if the line is missing, Value is empty
            // and the NotEqual check fails.
            string id = Regex.Match(Starte(""), "Ihre Inhaber ID ist: (\\S+)").Groups[1].Value;
            Assert.True(File.Exists(Path.Combine(ordner, "inhaber.xml")));
            Assert.NotEqual("", id);
            // The second run in the same folder must print the same ID, read back from
            // inhaber.xml.
            Assert.Contains(id, Starte(""));
        }

        [Fact]
        public void Buch_wird_als_XML_in_dataXMLDB_geschrieben()
        {
            Directory.CreateDirectory(Path.Combine(ordner, "dataXMLDB"));
            Assert.Contains("Die XML Datei ist Geschriben", Starte(bandAntworten));
            XmlDocument doc = new XmlDocument();
            // The file name combines the entered name and band, here Naruto and 1.
            doc.Load(Path.Combine(ordner, "dataXMLDB", "Naruto_1.xml"));
            Assert.Equal("Naruto", doc.SelectSingleNode("/manga-home-editor/buch/name").InnerText);
            Assert.Equal("1", doc.SelectSingleNode("/manga-home-editor/buch/band").InnerText);
            Assert.Equal("9783551762009", doc.SelectSingleNode("/manga-home-editor/buch/isbn13").InnerText);
            Assert.Equal("11-22-33", doc.SelectSingleNode("/manga-home-editor/ids/inhaber").InnerText);
            Assert.Equal("Egmont Manga & Anime", doc.SelectSingleNode("/manga-home-editor/buch/verlag").InnerText);
        }

        [Fact]
        public void Ohne_dataXMLDB_kommt_System_Fehler_und_keine_Datei()
        {
            string ausgabe = Starte(bandAntworten);
            Assert.Contains("System Fehler", ausgabe);
            Assert.Contains("(\"dataXMLDB\")", ausgabe);
            // Only the owner file from startup exists, so the failed book write left no file.
            Assert.Equal(new[] { Path.Combine(ordner, "inhaber.xml") }, Directory.GetFiles(ordner));
        }
    }
}
