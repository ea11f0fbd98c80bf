/*
 * Checks the XML variant of the profile helpers, where a section is an element path below the root
 * and a key is a child element holding the value. Writing creates a file that starts with an XML
 * declaration when none exists. In an existing document it replaces or adds elements without
 * duplicating sections or touching siblings.
 */
using INIFormat;
using System.IO;
using System.Xml;
using Xunit;

namespace IBAN.Tests
{
    public class XMLProfileStringTests
    {
        [Fact]
        public void schreibenLegtNeueDateiAn()
        {
            string alt = Directory.GetCurrentDirectory();
            string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(ordner);
            try
            {
                // bloßer Dateiname im aktuellen Verzeichnis
                Directory.SetCurrentDirectory(ordner);
                // The angle brackets around <QR> are dropped, since the read with plain QR finds
                // the value.
                XMLProfileString.writeProfileString("neu.xml", "<QR>", "Anzahl", "1");
                Assert.Equal("1", XMLProfileString.readProfileString("neu.xml", "QR", "Anzahl"));
            }
            finally
            {
                // The current directory is process-wide, so it is restored even when an assertion
                // fails.
                Directory.SetCurrentDirectory(alt);
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(ordner, "neu.xml"));
            Assert.IsType<XmlDeclaration>(doc.FirstChild);
        }

        [Fact]
        public void schreibenInVorhandeneDatei()
        {
            string datei = Path.GetTempFileName();
            File.WriteAllText(datei, "<?xml version=\"1.0\" encoding=\"utf-8\"?><cfg><a><x>1</x></a><b>bleibt</b></cfg>");

            XMLProfileString.writeProfileString(datei, "a", "x", "2");
            XMLProfileString.writeProfileString(datei, "a", "y", "3");
            // The slash in a/c addresses a c element nested inside a, which the write creates.
            XMLProfileString.writeProfileString(datei, "a/c", "z", "4");

            Assert.Equal("2", XMLProfileString.readProfileString(datei, "a", "x"));
            Assert.Equal("3", XMLProfileString.readProfileString(datei, "a", "y"));
            Assert.Equal("4", XMLProfileString.readProfileString(datei, "a/c", "z"));
            XmlDocument doc = new XmlDocument();
            doc.Load(datei);
            Assert.Equal("2", doc.SelectSingleNode("/cfg/a/x").InnerText);
            Assert.Equal("bleibt", doc.SelectSingleNode("/cfg/b").InnerText);
            Assert.Equal(1, doc.SelectNodes("/cfg/a").Count);
        }
    }
}
