/*
 * Checks one IBAN given on the command line and reports the result by message box and, if asked,
 * in an INI file. Main reads the switches and normalizes the input. It rejects unknown characters
 * and bad lengths, then moves the first four characters to the end and turns letters into
 * two-digit numbers. The IBAN is valid when that number leaves remainder 1 modulo 97. When -p
 * names an existing INI file, its QR/Anzahl entry is set to 0 first and to 1 only after a valid
 * result, so the file holds 1 only for a valid IBAN.
 */
using INIFormat;
using System;
using System.Windows.Forms;

namespace IBAN
{
    class Program
    {
        static void Main(string[] args)
        {
            // Message boxes stay on by default and with -m0; -m with any other value, or none,
            // turns them off.
            bool Fehleranzeige = true;
            string eingabe = "";
            string iban = "";
            string inidatei = "";


            try
            {
                // Each switch carries its value right after the two-letter prefix, e.g. -iDE89
                // gives eingabe "DE89". Arguments not starting with '-' and unknown switches are
                // ignored, and a repeated switch overwrites the earlier value.
                for (int argi = 0; argi < args.Length; argi++)
                {
                    if (args[argi][0] == '-')
                    {
                        switch (args[argi].Substring(0, 2))
                        {
                            case  "-i":
                                eingabe = args[argi].Substring(2);
                                break;

                            case "-m":
                                Fehleranzeige = args[argi].Substring(2) == "0";
                                break;

                            case "-p":
                                inidatei = args[argi].Substring(2);
                                break;
                        }
                    }
                }

                // The entry is written only into a file that already exists, so -p never creates a
                // file here.
                if (!string.IsNullOrEmpty(inidatei) && System.IO.File.Exists(inidatei))
                {
                    // Initialisierung, dass nun leider kein Format erkannt worden ist
                    ProfileString.writeProfileString(inidatei, "QR", "Anzahl", "0");
                }

                // The input is uppercased, one surrounding quote is dropped on each side and all
                // spaces are removed, so "de89 3704" becomes DE893704.
                iban = eingabe.ToUpper();
                if (iban.StartsWith("\"")) { iban = iban.Substring(1); }
                if (iban.EndsWith("\"")) { iban = iban.Substring(0, iban.Length - 1); }
                iban= iban.Replace(" ", "");  

                // Die IBAN nur aus 0-9 bzw. A-Z bezogen auf gültige Zeichen prüfen
                for (int si = 0; si < iban.Length; si++)
                {
                    // Only A-Z (65-90) and 0-9 (48-57) pass, and the first other character ends
                    // Main with an error message.
                    if (iban[si] < 65 || iban[si] > 90)
                    {
                        if (iban[si] < 48 || iban[si] > 57)
                        {

                            if (Fehleranzeige)
                                MessageBox.Show("IBAN-ungültiges Zeichen: " + iban[si], eingabe, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                    }
                }

                // Prüfung auf Länge
                if (iban.Length < 15 || iban.Length > 33)
                {
                    if (Fehleranzeige)
                        MessageBox.Show("IBAN-Länge ungültig", eingabe, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }


                // IBAN Prüfung dadurch durchführen, dass die ersten 4 Zeichen unten am Ende wieder hinzugefügt werden.
                // Im Ergebnis mussen wir nun denn REst von 97 ausrechnen, wenn dies 1 ist, dann ist die IBAN gültig.

                string s = iban.Substring(0, 2);

                // The country letters become numbers from A=10 to Z=35 and go to the end along
                // with the two check digits; for DE89... the tail becomes 131489.
                iban = iban.Substring(4, iban.Length - 4) + (s[0] - 65 + 10).ToString() + (s[1] - 65 + 10).ToString() + iban.Substring(2, 2);



                // Letters left in the account part are replaced by their numbers. Replace converts
                // every occurrence of a letter at once, and the loop bound is recomputed as the
                // string grows. The last four characters are already digits.
                for (int si = 0; si < iban.Length - 4; si++)
                {
                    s = iban.Substring(si, 1);

                    short ib = (short)(s[0] - 65 + 10);

                    // Das was ein A oder gleich(A-Z) hat, durch den wert 10 als ASCII rechnung ausdrücken.
                    if (ib >= 10 && ib <= 35)
                    {
                        iban = iban.Replace(s, ib.ToString());
                    }
                }

                ushort rest = 0;

                // The digit string is too long for one decimal, so it is reduced in chunks of 18
                // digits. The previous remainder, at most two digits, goes in front of the next
                // chunk, so each value stays within 20 digits and leaves the same remainder as the
                // whole number. The loop runs ceil(length/18) times, and the last chunk takes the
                // leftover length.
                for (int si = 0; si < (iban.Length - 1) / 18 + 1; si++)
                {
                    s = (rest > 0 ? rest.ToString() : "") + iban.Substring(si * 18, (si + 1) * 18 > iban.Length ? (int)decimal.Remainder(iban.Length, 18) : 18);

                    rest = (ushort)decimal.Remainder(Convert.ToDecimal(s), 97);
                }
                // A remainder of 1 is the IBAN check-digit condition.
                if (rest != 1)
                {
                    if (Fehleranzeige)
                        MessageBox.Show("IBAN ungültig", eingabe, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                else
                { // korrekte IBAN
                    if (!string.IsNullOrEmpty(inidatei) && System.IO.File.Exists(inidatei))
                    {
                        // korrektes Format
                        ProfileString.writeProfileString(inidatei, "QR", "Anzahl", "1");
                    }

                    if (Fehleranzeige)
                        MessageBox.Show("Gültige IBAN", eingabe, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }



            }
            catch
            {
                // Any exception, e.g. a failed INI write, ends in this warning and nothing is
                // rethrown.
                if (Fehleranzeige)
                    MessageBox.Show("IBAN Fehler", eingabe, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

    }
}
