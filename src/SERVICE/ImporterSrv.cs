/*
 * Asks the ePMSI information service for the archive signature of one establishment, year, period
 * and status, then uses Archive to find the matching backup file and returns its path.
 * ChargerInfoPMSI builds the query and RecupereFichierValiderEPmsi drives the search. Problems the
 * user can act on surface as VisualValoInfoException with a readable French message, and
 * everything else as VisualValoException.
 */
using System;
using System.Configuration;

using Atih.ePMSI;
using Atih.ePMSI.ePmsiInfo;

using VisualValoSSR.SERVICE;
using VisualValoSSR.Commun;


namespace VisualValoSSR.SERVICE
{
    /// <summary>
    /// Services de l'entité import.
    /// </summary>
    public class ImporterSrv
    {
        private string repTrav;
        
        #region P
        public string RepTrav
        {
            get { return repTrav; }
            set { repTrav = value; }
        }
        #endregion

        #region public

        /// <summary>
        /// Year and period must be numeric strings, since Convert.ToInt32 throws on other text.
        /// Status is matched case-sensitively, and any value other than DEFINITIF or PROVISOIRE
        /// leaves StatutEtablissement unset here.
        /// </summary>
        public GetInfoPMSI ChargerInfoPMSI(string finess, string annee, string periode, string statut)
        {
            ParamInfoPMSI param = new ParamInfoPMSI();
            param.Annee = Convert.ToInt32(annee);
            param.Finess = finess;
            param.Periode = Convert.ToInt32(periode);
            param.ChampDuPMSI = EnumParamEpmsi.ChampPMSI.SSR;

            if (statut == "DEFINITIF")
                param.StatutEtablissement = EnumParamEpmsi.StatutEtab.Definitif;
            if (statut == "PROVISOIRE")
                param.StatutEtablissement = EnumParamEpmsi.StatutEtab.Provisoire;

            return new GetInfoPMSI(param);

        }

        public string RecupereFichierValiderEPmsi(string finess, string annee, string periode, string statut, string dossiersauvegarde)
        {
            Archive find = null;
            string fichierRetour = null;
            try
            {
                GetInfoPMSI info = ChargerInfoPMSI(finess, annee, periode, statut);
                string key = "[FINESS = " + finess + ", Periode = " + periode + ", Statut = " + statut + ".";
                // Used only in messages: for finess F, year Y and period P it gives F.Y.P, the
                // base name of the F.Y.P.7za archive named in the damaged-archive text.
                string keyper = finess + "." + annee + "." + periode;

                // A signature of EPMSIABS or an empty one means no archive exists, so the search
                // is not attempted.
                if (info.SignatureArchive == "EPMSIABS" || info.SignatureArchive == "")
                    throw new VisualValoInfoException("Aucune archive n'est disponible pour " + key);

                find = new Archive();
                find.ExtensionsFiltrees = new string[] { ".7za", ".7z", ".zip", ".rar" };
                find.DossierSauvegarde = dossiersauvegarde;
                // Joins the default working directory and the RepertoireImport app setting with
                // exactly one backslash by trimming both sides. A missing setting makes TrimStart
                // throw, and the outer handler wraps that error.
                find.RepertoireTmp = Etat.RepTravailDefaut.TrimEnd(new char[] { '\\' }) + @"\" + ConfigurationManager.AppSettings["RepertoireImport"].TrimStart(new char[] { '\\' });
                try
                {
                    fichierRetour = find.SearchBackUpFile(finess, annee, periode, info.SignatureArchive);
                }
                catch (Atih.ePMSI.ePmsiInfo.EPmsiInfoException exep)
                {
                    string msgErreur = exep.Message;
                    // Known error codes become fixed user messages and unknown ones keep the
                    // library message. The VisualValoInfoException thrown from here is not caught
                    // by the sibling catch below but by the outer one.
                    switch (exep.CodeErreur)
                    {
                        case EPmsiInfoException.CodErreur.ErreurBackUp:
                            msgErreur = "Aucun serveur de sauvegarde actif.";
                            break;
                        case EPmsiInfoException.CodErreur.NonDecompressable:
                            msgErreur = "L'archive "+keyper+".7za transmise par votre GHT est endommagée.\n"+
"Rapprochez vous de la maîtrise d'ouvrage pour corriger le problème.\n\n"+
"Vous pouvez alternativement demander à l'établissement émetteur du fichier de soumettre à nouveau l'archive "+keyper+".7za.";
                            break;
                        case EPmsiInfoException.CodErreur.ChecksumIncorrect:
                        case EPmsiInfoException.CodErreur.ErreurIntegrite:
                            msgErreur = "Une erreur est survenue lors de la décompression.";
                            break;
                        default:
                            msgErreur = exep.Message;
                            break;
                    }
                    throw new VisualValoInfoException(msgErreur, new System.Diagnostics.StackFrame().GetMethod().Name);
                }
                catch (Exception ex)
                {
                    throw new VisualValoException(ex.Message, new System.Diagnostics.StackFrame().GetMethod().Name);
                }

                if (String.IsNullOrEmpty(fichierRetour))
                    throw new Exception(Message.ARCHIVE_INTROUVABLE);

                return fichierRetour;

            }
            catch (VisualValoInfoException viex)
            {
                // Gives the message window a title from this method's name only when none was set.
                if (String.IsNullOrEmpty(viex.TitreFenetre))
                    viex.TitreFenetre = new System.Diagnostics.StackFrame().GetMethod().Name;
                throw viex;
            }
            catch (Exception ex)
            {
                throw new VisualValoException(ex, new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        #endregion
    }
}
