using System;
using System.Text;
using System.IO;
 

namespace INIFormat
{
    public static class ProfileString
    {
        public static Encoding enc = Encoding.UTF8;
            
        public  static void initProfileString(Encoding ec)
        {
         enc = ec;
        }

        public static string readProfileString(string datei, string absatz, string element)
        {

            try
            {
                // Ohne vorhandene Datei gibt es keinen Wert
                if (!File.Exists(datei))
                {
                    return "";
                }

                // Uses the UTF-8 default when enc was set to null.
                string[] inis = File.ReadAllLines(datei, enc==null ? Encoding.UTF8 : enc);
                if (inis.Length == 0) return "";

                // die uses muessen jedenfalls in einem Absatz kapseln sein.
                absatz = absatz.Trim();
                // Brackets are added if missing, so "QR" and "[QR]" find the same section.
                // Matching ignores case and surrounding spaces.
                if (!absatz.StartsWith("[")) {absatz = "[" + absatz;}
                if (!absatz.EndsWith("]")) { absatz += "]";}

                string s = absatz.ToLower();
                int i;
                // Absatzsuchen
                for (i = 0; i < inis.Length; i++)
                {
                    if (inis[i].ToLower().Trim() == s) { break; }
                }

                // Im Absatz Element suchen
                if (i++ < inis.Length)
                {
                    element = element.ToLower().Trim();

                    // Im Absatz das Element suchen
                    for (; i < inis.Length; i++)
                    {
                        if (inis[i].Trim().Length > 0)
                        {
// Im Absatz nach dem element suchen
if (inis[i].TrimStart()[0] == '[') {return "";}
                            

                            // A key only matches at the very start of the line with "=" right
                            // after it, so "Anzahl = 1" with spaces is not found. A key that has a
                            // longer key as its prefix also stays distinct.
                            if (inis[i].ToLower().IndexOf(element + "=", StringComparison.CurrentCulture) == 0)
                            {
                                // den wert des Elements extrahieren
                                return inis[i].Substring(element.Length + 1).Trim();
                            }
                        }
                    }
                }
                // Wenn kein Element gefunden wurde
                return "";
            }
            catch(Exception ex)
            {
                throw(ex);
            }
        }


        /// <summary>
        /// setzt diese extra Einstellung
        /// </summary>

        public static void writeProfileString(string datei, string absatz, string element, string wert)
        {

            try
            {
                // den Absatz in eckige Klammern fassen
                absatz = absatz.Trim();
                if (!absatz.StartsWith("[")) { absatz = "[" + absatz; }
                if (!absatz.EndsWith("]")) { absatz += "]"; }

                string s = absatz.ToLower();
                int i;


                // ist die Datei bereits vorhanden
                if (!File.Exists(datei))
                {
                    // Wenn nötig ein Verzeichnis anlegen.
                    string v = Path.GetDirectoryName(datei);
                    if (v != "" && !Directory.Exists(v))
                    {
                        Directory.CreateDirectory(v);
                    }
                    // Leere Datei anlegen
                    File.Create(datei).Close();
                }

                // The file is read and written back using this encoding.
                Encoding ec = enc == null ? Encoding.UTF8 : enc;


                // Dateiinhalt auslesen
                string[] inis = File.ReadAllLines(datei, ec);

                // Den Absatz suchen
                bool absatz_gefunden = false;
                for (i = 0; i < inis.Length; i++)
                {
                    if (inis[i].ToLower().Trim() == s) {absatz_gefunden = true;  break; }
                }


                // Im Absatz das Element suchen
                int absatz_i = ++i;
                
                for (; i < inis.Length; i++)
                {
                    if (inis[i].Trim().Length > 0)
                    {
                        // im Absatz nach dem element suchen
                        if (inis[i].IndexOf(element + "=", StringComparison.CurrentCultureIgnoreCase) == 0)
                        { // if vorhanden, neues eintragen
                            inis[i] = element + "=" + wert;
                            break;
                        }
                        else // Absatzende, neues Element
                            if (inis[i].TrimStart().StartsWith("[") || (absatz_gefunden && i == inis.Length - 1))
                        {
                            Array.Resize(ref inis, inis.Length + 1);

                            // Lücke aufziehen

                            for (int l = inis.Length - 1; l > absatz_i; l--)
                            {
                                inis[l] = inis[l - 1];
                            }

                            inis[absatz_i] = element + "=" + wert;
                            break;
                        }


                    }
                }

                // Absatz ohne Inhalt am Dateiende, neues Element
                if (absatz_gefunden && i == inis.Length)
                {
                    Array.Resize(ref inis, inis.Length + 1);
                    for (int l = inis.Length - 1; l > absatz_i; l--)
                    {
                        inis[l] = inis[l - 1];
                    }
                    inis[absatz_i] = element + "=" + wert;
                }

                // wenn ein neuer Absatz nötig ist

                if (!absatz_gefunden)
                {
                    // Neuen Absatz bzw Element in Absatz anlegen
                    i = inis.Length;
                    // A missing section is appended: an empty separator line if the file has
                    // lines, then the header, then key=value. An empty file gets only the two
                    // lines.
                    Array.Resize(ref inis, i + (i == 0 ? 2 : 3));

                    if (i > 0)
                    {
                        inis[i] = "";
                    }

                    inis[i + (i > 0 ? 1 : 0)] = absatz;
                    inis[i + (i > 0 ? 2 : 1)] = element + "=" + wert;
                }

                File.WriteAllLines(datei, inis, ec);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }
}
