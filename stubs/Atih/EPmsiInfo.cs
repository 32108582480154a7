// Stand-in for the outside library Atih.ePMSI.ePmsiInfo: the national platform's record of validated
// archives is read from a plain text file, and archives are searched in a local backup folder.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Atih.Outils.ZipLib;

namespace Atih.ePMSI.ePmsiInfo
{
    public class EnumParamEpmsi
    {
        public enum ChampPMSI { SSR }

        public enum StatutEtab { Definitif, Provisoire }
    }

    public class ParamInfoPMSI
    {
        public int Annee { get; set; }
        public string Finess { get; set; }
        public int Periode { get; set; }
        public EnumParamEpmsi.ChampPMSI ChampDuPMSI { get; set; }
        public EnumParamEpmsi.StatutEtab StatutEtablissement { get; set; }
    }

    /// <summary>
    /// Reads ePmsiInfo.txt in the ePOP client folder, one validated archive a line:
    /// FINESS;ANNEE;PERIODE;SIGNATURE. SignatureArchive is "EPMSIABS" when no line matches.
    /// </summary>
    public class GetInfoPMSI
    {
        public const string NomFichier = "ePmsiInfo.txt";

        public string SignatureArchive { get; private set; }

        public GetInfoPMSI(ParamInfoPMSI param)
        {
            SignatureArchive = "EPMSIABS";
            string fichier = Path.Combine(EPOPClientConfiguration.Dossier, NomFichier);
            if (!File.Exists(fichier)) return;
            foreach (string ligne in File.ReadAllLines(fichier))
            {
                string[] champs = ligne.Split(';');
                if (champs.Length >= 4 && champs[0].Trim() == param.Finess
                    && champs[1].Trim() == param.Annee.ToString() && champs[2].Trim() == param.Periode.ToString())
                {
                    SignatureArchive = champs[3].Trim();
                    return;
                }
            }
        }
    }

    public class EPmsiInfoException : Exception
    {
        public enum CodErreur { ErreurBackUp, NonDecompressable, ChecksumIncorrect, ErreurIntegrite }

        public CodErreur CodeErreur { get; private set; }

        public EPmsiInfoException(CodErreur code, string message, Exception inner = null) : base(message, inner)
        {
            CodeErreur = code;
        }
    }

    /// <summary>
    /// Finds in the backup folder the archive "finess.annee.periode.*" whose MD5 is the signature
    /// and extracts it into a folder of its own under RepertoireTmp.
    /// </summary>
    public class Archive
    {
        public string[] ExtensionsFiltrees { get; set; }
        public string DossierSauvegarde { get; set; }
        public string RepertoireTmp { get; set; }

        public string SearchBackUpFile(string finess, string annee, string periode, string signature)
        {
            if (string.IsNullOrEmpty(DossierSauvegarde) || !Directory.Exists(DossierSauvegarde))
                throw new EPmsiInfoException(EPmsiInfoException.CodErreur.ErreurBackUp, "Dossier de sauvegarde introuvable : " + DossierSauvegarde);

            string prefixe = finess + "." + annee + "." + periode + ".";
            foreach (string fichier in Directory.GetFiles(DossierSauvegarde, prefixe + "*"))
            {
                if (!ExtensionsFiltrees.Contains(Path.GetExtension(fichier), StringComparer.OrdinalIgnoreCase)
                    || !string.Equals(Md5(fichier), signature, StringComparison.OrdinalIgnoreCase))
                    continue;

                string dossier = Path.Combine(RepertoireTmp, Path.GetFileNameWithoutExtension(fichier));
                try
                {
                    new AtihZipNetLib { ZipFileName = fichier, OutputFolder = dossier }.Unzip();
                }
                catch (Exception ex)
                {
                    throw new EPmsiInfoException(EPmsiInfoException.CodErreur.NonDecompressable, ex.Message, ex);
                }
                return dossier;
            }
            return null;
        }

        private static string Md5(string fichier)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream flux = File.OpenRead(fichier))
            {
                return BitConverter.ToString(md5.ComputeHash(flux)).Replace("-", "");
            }
        }
    }
}
