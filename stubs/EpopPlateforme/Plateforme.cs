// Stand-in for the ePOP platform, which computes the valuation and is not rebuilt here. It answers
// GET /VisualValoSSR/Telechargement?annee=&periode=&finess=&statut= with a zip holding the results file
// <finess>.<annee>.<periode>.his_valid taken from a folder, or with a text reply starting with "KO"
// when the folder has no such file.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace EpopPlateforme
{
    public class Plateforme
    {
        private readonly HttpListener _ecoute = new HttpListener();
        private readonly string _dossierResultats;

        /// <param name="prefixe">Local address listened on, for example http://127.0.0.1:8080/</param>
        /// <param name="dossierResultats">Folder of the results files</param>
        public Plateforme(string prefixe, string dossierResultats)
        {
            _ecoute.Prefixes.Add(prefixe);
            _dossierResultats = dossierResultats;
        }

        public void Demarrer()
        {
            _ecoute.Start();
            new Thread(Boucle) { IsBackground = true }.Start();
        }

        public void Arreter()
        {
            _ecoute.Close();
        }

        private void Boucle()
        {
            while (_ecoute.IsListening)
            {
                HttpListenerContext contexte;
                try
                {
                    contexte = _ecoute.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (HttpListenerResponse reponse = contexte.Response)
                {
                    byte[] corps = Repondre(contexte.Request.Url);
                    reponse.ContentLength64 = corps.Length;
                    reponse.OutputStream.Write(corps, 0, corps.Length);
                }
            }
        }

        private static string Valeur(Dictionary<string, string> requete, string cle)
        {
            string valeur;
            return requete.TryGetValue(cle, out valeur) ? valeur : "";
        }

        private byte[] Repondre(Uri url)
        {
            Dictionary<string, string> requete = new Dictionary<string, string>();
            foreach (string parametre in url.Query.TrimStart('?').Split('&'))
            {
                string[] cleValeur = parametre.Split(new[] { '=' }, 2);
                if (cleValeur.Length == 2) requete[cleValeur[0]] = Uri.UnescapeDataString(cleValeur[1]);
            }
            if (!url.AbsolutePath.Equals("/VisualValoSSR/Telechargement", StringComparison.OrdinalIgnoreCase))
                return Encoding.UTF8.GetBytes("KO: service inconnu " + url.AbsolutePath);

            string nom = string.Format("{0}.{1}.{2}.his_valid", Valeur(requete, "finess"), Valeur(requete, "annee"), Valeur(requete, "periode"));
            string fichier = Path.Combine(_dossierResultats, nom);
            if (!File.Exists(fichier))
                return Encoding.UTF8.GetBytes("KO: aucun résultat de valorisation pour " + nom);

            using (MemoryStream flux = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(flux, ZipArchiveMode.Create, true))
                {
                    zip.CreateEntryFromFile(fichier, nom);
                }
                return flux.ToArray();
            }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: mono EpopPlateforme.exe http://127.0.0.1:PORT/ DOSSIER_RESULTATS");
                return 2;
            }
            Plateforme plateforme = new Plateforme(args[0], args[1]);
            plateforme.Demarrer();
            Console.WriteLine("Plateforme ePOP (stand-in) à l'écoute sur " + args[0] + ", résultats lus dans " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
