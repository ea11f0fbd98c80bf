/*
 * Runs the IBAN program in-process through its non-public static Main with command-line style
 * arguments, then checks the Anzahl key it leaves in section QR of a temporary INI file seeded
 * with 5. A valid IBAN must give 1. A wrong check digit, a foreign character or too few digits
 * must give 0. A path that does not exist must not be created.
 */
using INIFormat;
using System.IO;
using System.Reflection;
using Xunit;

namespace IBAN.Tests
{
    public class IBANTests
    {
        // Startet IBAN.exe über seine Main, wie der Aufruf von der Kommandozeile, ohne Meldungsfenster
        static void pruefen(params string[] args)
        {
            MethodInfo main = Assembly.Load("IBAN").GetType("IBAN.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // The target is null because Main is static, and the array is wrapped so it binds as
            // the one args parameter.
            main.Invoke(null, new object[] { args });
        }

        static string iniDatei()
        {
            string datei = Path.GetTempFileName();
            // Seeding 5 makes each assertion prove that the key was rewritten.
            File.WriteAllLines(datei, new[] { "[QR]", "Anzahl=5" });
            return datei;
        }

        [Theory]
        [InlineData("\"de89 3704 0044 0532 0130 00\"")]
        [InlineData("GB82 WEST 1234 5698 7654 32")]
        public void gueltigeIbanSetztAnzahlAufEins(string iban)
        {
            string datei = iniDatei();
            pruefen("-m1", "-i" + iban, "-p" + datei);
            Assert.Equal("1", ProfileString.readProfileString(datei, "QR", "Anzahl"));
        }

        [Theory]
        [InlineData("DE89370400440532013001")]  // falsche Prüfziffer
        [InlineData("DE89-370400440532013000")] // ungültiges Zeichen
        [InlineData("DE8937040044")]            // zu kurz
        public void ungueltigeIbanSetztAnzahlAufNull(string iban)
        {
            string datei = iniDatei();
            pruefen("-m1", "-i" + iban, "-p" + datei);
            Assert.Equal("0", ProfileString.readProfileString(datei, "QR", "Anzahl"));
        }

        [Fact]
        public void fehlendeIniDateiWirdNichtAngelegt()
        {
            string datei = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            pruefen("-m1", "-iDE89370400440532013000", "-p" + datei);
            Assert.False(File.Exists(datei));
        }
    }
}
