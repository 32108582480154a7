// Stand-in for the outside library Atih.ePMSI: the ePOP client configuration (proxy settings), kept in
// ePOP\EPOPClientConfiguration.xml under the user's application data folder.
using System;
using System.IO;
using System.Xml.Linq;

namespace Atih.ePMSI
{
    public class EPOPClientConfiguration
    {
        /// <summary>ePOP client folder: it holds this configuration and ePmsiInfo.txt.</summary>
        public static string Dossier
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ePOP"); }
        }

        public static string Fichier
        {
            get { return Path.Combine(Dossier, "EPOPClientConfiguration.xml"); }
        }

        public bool UseProxy { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
        public bool UseProxyAutentification { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }

        /// <summary>Reads the file; with no file, no proxy.</summary>
        public void LoadFromFile()
        {
            if (!File.Exists(Fichier)) return;
            XElement racine = XElement.Load(Fichier);
            UseProxy = (bool?)racine.Element("UseProxy") ?? false;
            ProxyHost = (string)racine.Element("ProxyHost") ?? "";
            ProxyPort = (int?)racine.Element("ProxyPort") ?? 0;
            UseProxyAutentification = (bool?)racine.Element("UseProxyAutentification") ?? false;
            ProxyUser = (string)racine.Element("ProxyUser") ?? "";
            ProxyPassword = (string)racine.Element("ProxyPassword") ?? "";
        }

        public void SaveToFile()
        {
            Directory.CreateDirectory(Dossier);
            new XElement("EPOPClientConfiguration",
                new XElement("UseProxy", UseProxy),
                new XElement("ProxyHost", ProxyHost ?? ""),
                new XElement("ProxyPort", ProxyPort),
                new XElement("UseProxyAutentification", UseProxyAutentification),
                new XElement("ProxyUser", ProxyUser ?? ""),
                new XElement("ProxyPassword", ProxyPassword ?? "")).Save(Fichier);
        }
    }
}
