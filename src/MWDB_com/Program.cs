/*
 * Asks on the console for the details of one manga volume and saves them as a hand-built XML file
 * under the folder dataXMLDB. Main first calls InhaberXML, which either prints the owner ID stored
 * in inhaber.xml or creates that file with a new random three-part ID. Main then reads twelve
 * answers in a fixed order, escapes them for XML and writes them along with two random numbers and
 * a version string taken from the running runtime. The owner ID is not passed from InhaberXML to
 * Main, so the user has to type it in again.
 */
using System;
using System.Xml;
using System.IO;
using System.Security;

namespace MWDB_com
{
    /// <summary>
    /// Dieses programm ist für die kleine konsolen lösung der Mag World ZenteRia.
    /// Es nimmt die Angaben zu einem Buch entgegen und legt sie als XML Datei ab.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Methode schaut nach, ob es bereits einen Inhaber gibt. wenn dies zutrift wird mit der Datei gearbeitet
        /// wenn nicht wird eine Creiert.
        /// </summary>
        static void InhaberXML()
        {
            // The relative path resolves against the current working directory, so starting the
            // program from another folder finds or creates a different inhaber.xml.
            if (File.Exists("inhaber.xml"))
            {
                // die Datei Existirt es wird damit gearbeitet
                XmlDocument doc = new XmlDocument();
                doc.Load("inhaber.xml");
                XmlElement wurzel = doc.DocumentElement;

                // The ID is printed once for each child of the root. The file written below has a
                // single Daten element, so a fresh file prints one ID.
                foreach(XmlNode datenKnoten in wurzel.ChildNodes){
                    Console.WriteLine("ihre Inhaber ID ist:");
                    // Every child of the root must carry an id attribute, because its value is
                    // read here without a check.
                    Console.WriteLine(datenKnoten.Attributes["id"].InnerText);
                }
            }
            else
            {
                // Die Inhader ID ist noch nicht angelegt es wird eine "ID"
                // Kreiert
                Random zufall = new Random();

                // Random.Next gives a non-negative int below int.MaxValue. The three numbers are
                // joined with hyphens into an ID such as 12345-678-9012.
                int idNummerIn = zufall.Next();
                int idNummerInR1 = zufall.Next();
                int idNummerInR2 = zufall.Next();
                // File.CreateText creates the file, or overwrites it if it exists. Here it only
                // runs when the file is missing.
                using (StreamWriter inhaberDatei = File.CreateText("inhaber.xml"))
                {
                    inhaberDatei.WriteLine("<inhaber_id>");
                    inhaberDatei.WriteLine("\t<Daten id=\"{0}-{1}-{2}\"/>", idNummerIn, idNummerInR1, idNummerInR2);
                    inhaberDatei.WriteLine("</inhaber_id>");
                }

                Console.WriteLine("Ihre Inhaber ID ist: {0}-{1}-{2}", idNummerIn, idNummerInR1, idNummerInR2);
            }
        }

        /// <summary>
        /// die eigentlich methode welche aufgerufen wird
        /// </summary>
        static void Main(string[] args)
        {
            // Kopfnofo
            Console.WriteLine("\tManga Wold ZenteRia Home Edition (Konsollenausgabe)");

            // Schreiben der Datei "inhaber.xml"
            InhaberXML();

            // vars anlegen für einen guten erten eindruck
            Random zufall = new Random();
            // Both numbers are new on every run, so each saved book gets its own values and they
            // are not stored anywhere else.
            int idOnline = zufall.Next();
            int hsysqr = zufall.Next();

            // Major, Minor and Revision of this runtime version are written into the ver element
            // further down. Build is left out.
            Version env = Environment.Version;
            // Version wird vom .Net Framework erfragt damit das Output "leben" hat ;)

            Console.WriteLine("Exten ID (bei Eigen DB Auflagen):");
            string extenIDIn = Console.ReadLine();

            Console.WriteLine("Namen des Mangas:");
            string buchNameIn = Console.ReadLine();

            Console.WriteLine("Band:");
            string buchBandIn = Console.ReadLine();

            // The answer is not checked and is stored exactly as typed, like the price and the
            // ISBNs.
            Console.WriteLine("Doppelband?: (Nur einegebae \"ja\" oder\"neine\")");
            string buchDoppelBandIn = Console.ReadLine();

            Console.WriteLine("ISBN 10: (Nur Nummern Eingeben keine Bindestriche)");
            string buchISBN10In = Console.ReadLine();

            Console.WriteLine("ISBN 13: (Nur Nummern Eingeben keine Bindestriche)");
            string buchISBN13In = Console.ReadLine();

            Console.WriteLine("Preis in Euro: (Eingabe: stat komma (,) eine Punkt (.) eingeben)");
            string buchPreisIn = Console.ReadLine();

            Console.WriteLine("Verlag:");
            string buchVerlagIn = Console.ReadLine();

            Console.WriteLine("Typ:");
            string buchTypIn = Console.ReadLine();

            Console.WriteLine("Standort: (wo ist das Buch?)");
            string buchStandortIn = Console.ReadLine();

            Console.WriteLine("Bild Datei Name:");
            string buchBildDateiNameIn = Console.ReadLine();

            // Nothing here compares this input with the ID in inhaber.xml.
            Console.WriteLine("Ingaber ID: (Bitte die nummer die sei beim Start das Programmes sehen eingebn)");
            string inhaberIDIn = Console.ReadLine();

            // Dateiausgabe Stapel

            string dateiNameWasSoll = Path.Combine("dataXMLDB", buchNameIn + "_" + buchBandIn + ".xml");

            // Eingaben für das XML maskieren (&, <, > und Anführungszeichen), der Dateiname bleibt wie eingegeben
            extenIDIn = SecurityElement.Escape(extenIDIn);
            // SecurityElement.Escape turns &, <, >, " and ' into entities, so typed text cannot
            // break the hand-written element structure.
            inhaberIDIn = SecurityElement.Escape(inhaberIDIn);
            buchNameIn = SecurityElement.Escape(buchNameIn);
            buchBandIn = SecurityElement.Escape(buchBandIn);
            buchDoppelBandIn = SecurityElement.Escape(buchDoppelBandIn);
            buchISBN10In = SecurityElement.Escape(buchISBN10In);
            buchISBN13In = SecurityElement.Escape(buchISBN13In);
            buchPreisIn = SecurityElement.Escape(buchPreisIn);
            buchVerlagIn = SecurityElement.Escape(buchVerlagIn);
            buchTypIn = SecurityElement.Escape(buchTypIn);
            buchBildDateiNameIn = SecurityElement.Escape(buchBildDateiNameIn);
            buchStandortIn = SecurityElement.Escape(buchStandortIn);

            try
            {
                // The file name comes only from name and band, so entering the same name and band
                // again overwrites the earlier file.
                using (StreamWriter ausgabe = File.CreateText(dateiNameWasSoll))
                {
                    // The embedded \n and WriteLine's own line break together put each tag on its
                    // own line.
                    ausgabe.WriteLine("<manga-home-editor>\n\t<prog>");
                    // Example: for runtime version 4.0.30319.42000, Major 4 minus 3 gives 1, so
                    // the element becomes 1.0.42000-COM.
                    ausgabe.WriteLine("\t\t<ver>{0}.{1}.{2}-COM</ver>", env.Major - 3, env.Minor, env.Revision);
                    ausgabe.WriteLine("\t\t<struktur>0.1</struktur>");
                    ausgabe.WriteLine("\t</prog>\n\t<ids>");
                    ausgabe.WriteLine("\t\t<hsysqr>{0}</hsysqr>", hsysqr);
                    ausgabe.WriteLine("\t\t<online>{0}</online>", idOnline);
                    ausgabe.WriteLine("\t\t<externe>{0}</externe>", extenIDIn);
                    ausgabe.WriteLine("\t\t<inhaber>{0}</inhaber>", inhaberIDIn);
                    ausgabe.WriteLine("\t</ids>\n\t<buch>");
                    ausgabe.WriteLine("\t\t<name>{0}</name>", buchNameIn);
                    ausgabe.WriteLine("\t\t<band>{0}</band>", buchBandIn);
                    ausgabe.WriteLine("\t\t<doppelband>{0}</doppelband>", buchDoppelBandIn);
                    ausgabe.WriteLine("\t\t<isbn10>{0}</isbn10>", buchISBN10In);
                    ausgabe.WriteLine("\t\t<isbn13>{0}</isbn13>", buchISBN13In);
                    ausgabe.WriteLine("\t\t<preis>{0}</preis>", buchPreisIn);
                    ausgabe.WriteLine("\t\t<verlag>{0}</verlag>", buchVerlagIn);
                    ausgabe.WriteLine("\t\t<typ>{0}</typ>", buchTypIn);
                    ausgabe.WriteLine("\t</buch>\n\t<info_1>");
                    ausgabe.WriteLine("\t\t<buch_bild_url>{0}</buch_bild_url>", buchBildDateiNameIn);
                    ausgabe.WriteLine("\t\t<standort>{0}</standort>", buchStandortIn);
                    // info_2 is written as an empty element and gets no content from the input.
                    ausgabe.WriteLine("\t</info_1>\n\t<info_2 />");
                    ausgabe.WriteLine("</manga-home-editor>");
                    Console.WriteLine("Die XML Datei ist Geschriben");
                }
            }
            catch
            {
                // Any exception thrown while creating or writing the file ends up here. A missing
                // dataXMLDB folder is one case, because File.CreateText does not create
                // directories.
                Console.WriteLine("System Fehler: Datei konte nicht geschriben werden. Warscheinlich ist der Standart Ordenr nicht Verfügbar (\"dataXMLDB\") Bitte Prüfen");
            }

            Console.WriteLine("zum benden belibinge Taste Betitigen");
            // ReadLine only returns after Enter, so the console stays open until Enter is pressed.
            Console.ReadLine();
        }
    }
}
