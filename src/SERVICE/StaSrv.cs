/*
 * Loads a fixed-width STA file into the STA table on the shared Etat.BaseEtab connection.
 * Enregistrer makes sure the table exists, opens a transaction, describes the three fields to cut
 * from each line and hands the whole reader to InsertionParFichierParFormat. It commits on
 * success, rolls back on any failure, and closes the reader whenever one was opened.
 */
using System;
using System.IO;
using System.Data;


using VisualValoSSR.Commun;
using VisualValoSSR.DAL;
using VisualValoSSR.DOMAINE;
using VisualValoSSR.IDOMAINE;
using VisualValoSSR.SERVICE;
using System.Diagnostics;


namespace VisualValoSSR.Service
{
    public class StaSrv
    {
        #region public
        public void Enregistrer(string fileName)
        {
            StreamReader sr = null;
            try
            {
                if (File.Exists(fileName))
                {
                    CreationTable();

                    Etat.BaseEtab.DemarrerTransaction();

                    sr = new StreamReader(fileName);
                    VisualValoSSR.DOMAINE.Format format = new VisualValoSSR.DOMAINE.Format();
                    // Each field is given as name, start position, then length: NumSeqRha takes 7
                    // characters from position 15, NumSeqRhs 3 from 22, SignatureRHS 20 from 31.
                    format.ChampFormat.Add(new ChampFormat("NumSeqRha", 15, 7, DbType.String, null, null));
                    format.ChampFormat.Add(new ChampFormat("NumSeqRhs", 22, 3, DbType.String, null, null));
                    format.ChampFormat.Add(new ChampFormat("SignatureRHS", 31, 20, DbType.String, null, null));

                    // One call reads every line of the reader with the format above. A false
                    // result aborts the load and rolls back all rows inserted so far.
                    if (!Etat.BaseEtab.InsertionParFichierParFormat(Requetes.INSERTION_STA, sr, format))
                        throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, "STA"));
                }

                Etat.BaseEtab.ValiderTransaction();
            }
            catch (Exception ex)
            {
                Etat.BaseEtab.AnnulerTransaction();
                throw new VisualValoException(ex, "Chargement de la table STA ");
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }
        #endregion P
        #region private

        /// <summary>
        /// Creates STA only if it does not yet exist, before the transaction starts. Errors are
        /// wrapped with this method's name.
        /// </summary>
        private void CreationTable()
        {
            const string nomTable = "STA";

            try
            {
                if (!Etat.BaseEtab.VerificationTableExist(nomTable))
                    if (!Etat.BaseEtab.CreationNouvelleTable(Requetes.CREATION_TABLE_STA))
                        throw new Exception(String.Format(VisualValoSSR.DAL.MessageErreur.ERR_CREATION_TABLE, nomTable));
            }
            catch (Exception ex)
            {
                throw new VisualValoException(ex, new StackFrame().GetMethod().Name);
            }
        }
        #endregion
    }
}
