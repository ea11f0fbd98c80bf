/*
 * Reads and writes single values in an XML file, addressed by a section path and an element name
 * below the document root. Both methods strip one leading '<' and one trailing '>' from the
 * section, so "<Settings>" and "Settings" address the same node. Reading returns an empty string
 * when the file, a valid parse or the node is missing. Writing first creates a missing file with
 * an empty root element, then walks or builds the path and stores the value as the node's text.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;

namespace INIFormat
{
    public static class XMLProfileString
    {
        /// <summary>
        /// The encoding only names the encoding in the declaration of a newly created file.
        /// initProfileString replaces it, and null falls back to Encoding.Default.
        /// </summary>
        public static Encoding enc = Encoding.Default;
            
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

                XmlDocument doc = new XmlDocument();
                // With no resolver, external entities and DTD references are not fetched while
                // loading.
                doc.XmlResolver = null;
                try
                {
                    doc.Load(datei); // lade XML-Datei
                }
                catch
                {
                    return "";
                }

                XmlNode rootNode = doc.DocumentElement;
                // Absatz als XPath interpretieren ist dies nicht schon geschehen
                absatz=absatz.Trim();
                if (absatz.StartsWith("<")) { absatz = absatz.Substring(1); }
                if (absatz.EndsWith(">")) { absatz = absatz.Substring(0, absatz.Length - 1); }


                XmlNode node;
              

                try
                {
                    // The section is read as an XPath relative to the root, so section "a/b" with
                    // element "c" selects root/a/b/c. An invalid expression yields an empty
                    // string.
                    node = rootNode.SelectSingleNode(absatz + "/" + element);

                }
                catch
                {

                    return "";
                }

                if (node == null) { return ""; }

                // InnerText joins the text of all descendants, so a node with child elements
                // returns their combined text.
                return node.InnerText;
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
                absatz = absatz.Trim();
                if (absatz.StartsWith("<")) { absatz = absatz.Substring(1); }
                if (absatz.EndsWith(">")) { absatz = absatz.Substring(0, absatz.Length - 1); }


                // ist die Datei bereits vorhanden
                if (!File.Exists(datei))
                {
                    // Wenn nötig ein Verzeichnis anlegen.
                    string v = Path.GetDirectoryName(datei);
                    // A bare file name gives an empty directory name, so no directory is created.
                    if (v != "" && !Directory.Exists(v))
                    {
                        Directory.CreateDirectory(v);
                    }
                    // Leere Datei anlegen
                    File.Create(datei).Close();





                    Encoding ec = enc == null ? Encoding.Default : enc;


                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        // Neues Dokument mit einem leeren Wurzelelement
                        doc.LoadXml("<root/>");
                    }
                    catch
                    {
                        return;
                    }
                    // The declaration carries the encoding's header name, e.g. utf-8, and is
                    // inserted before the root so it stays the first node.
                    XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", ec.HeaderName, null);


                     XmlNode root = doc.DocumentElement;
                    doc.InsertBefore(dec, root);
                    doc.Save(datei);


                }

                XmlDocument dok = new XmlDocument();
                try
                {
                    dok.Load(datei);
                }
                catch
                {
                    // If the file exists but is not valid XML, it is left unchanged and the value
                    // is not written.
                    return;
                }

                XmlNode rootNode = dok.DocumentElement;

                // Den Pfad absatz/element unter der Wurzel suchen, fehlende Elemente anlegen
                XmlNode node = rootNode;
                // Each path segment is looked up as a child of the node found so far and created
                // if absent. Writing a/b with element c into <root/> yields
                // <root><a><b><c>wert</c></b></a></root>, and only the first match of each name is
                // followed.
                foreach (string name in (absatz + "/" + element).Split('/'))
                {
                    XmlNode n = node.SelectSingleNode(name);
                    if (n == null) { n = node.AppendChild(dok.CreateElement(name)); }
                    node = n;
                }
                // Setting InnerText replaces any existing children of the node with the single
                // text value.
                node.InnerText = wert;
                dok.Save(datei);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
    }
}
