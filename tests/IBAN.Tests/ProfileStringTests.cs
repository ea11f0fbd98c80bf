/*
 * Exercises the static INI helpers: reading a missing file gives an empty string, writing creates
 * missing folders and files, and edits keep the other lines and the file's encoding. Section and
 * key names match regardless of case, and brackets around a section name are dropped.
 */
using INIFormat;
using System.IO;
using System.Text;
using Xunit;

namespace IBAN.Tests
{
    public class ProfileStringTests
    {
        [Fact]
        public void schreibenLegtDateiUndAbsatzAn()
        {
            // The random folder does not exist, so writing must create it as well as the file.
            string datei = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "neu.ini");
            Assert.Equal("", ProfileString.readProfileString(datei, "QR", "Anzahl"));

            ProfileString.writeProfileString(datei, "QR", "Anzahl", "1");
            Assert.Equal(new[] { "[QR]", "Anzahl=1" }, File.ReadAllLines(datei));
        }

        [Fact]
        public void schreibenInVorhandeneDatei()
        {
            string datei = Path.GetTempFileName();
            File.WriteAllLines(datei, new[] { "[A]", "vx=3", "x=1", "", "[B]", "y=2" });

            ProfileString.writeProfileString(datei, "A", "x", "5");
            ProfileString.writeProfileString(datei, "[a]", "z", "7");
            ProfileString.writeProfileString(datei, "C", "w", "8");

            // x is replaced in place, the new key z goes directly under the [A] header, and the
            // missing section C is appended after a blank line.
            Assert.Equal(new[] { "[A]", "z=7", "vx=3", "x=5", "", "[B]", "y=2", "", "[C]", "w=8" }, File.ReadAllLines(datei));
            // Lesen endet am nächsten Absatz
            Assert.Equal("", ProfileString.readProfileString(datei, "A", "y"));
            Assert.Equal("2", ProfileString.readProfileString(datei, "b", "Y"));
        }

        [Fact]
        public void schreibenTrifftSchluesselOhneGrossKleinschreibungNurImAbsatz()
        {
            string datei = Path.GetTempFileName();
            File.WriteAllLines(datei, new[] { "[A]", "anzahl=5", "  [B]", "x=2" });

            ProfileString.writeProfileString(datei, "A", "Anzahl", "1");
            ProfileString.writeProfileString(datei, "A", "x", "3");

            // The indented "  [B]" still ends section A, so x becomes a new key under [A], while
            // anzahl is overwritten with the key spelled as it was passed.
            Assert.Equal(new[] { "[A]", "x=3", "Anzahl=1", "  [B]", "x=2" }, File.ReadAllLines(datei));
        }

        [Fact]
        public void schreibenBehaeltKodierungDerDatei()
        {
            string datei = Path.GetTempFileName();
            Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
            File.WriteAllLines(datei, new[] { "[X]", "Name=Müller" }, latin1);

            // The encoding is shared static state, so it is reset to UTF-8 in finally to keep
            // other tests unaffected.
            ProfileString.initProfileString(latin1);
            try
            {
                ProfileString.writeProfileString(datei, "QR", "Anzahl", "1");
            }
            finally
            {
                ProfileString.initProfileString(Encoding.UTF8);
            }
            Assert.Equal(new[] { "[X]", "Name=Müller", "", "[QR]", "Anzahl=1" }, File.ReadAllLines(datei, latin1));
        }
    }
}
