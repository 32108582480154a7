/*
 * Loads a file into the TRA table through Etat.BaseEtab. Enregistrer checks that the file exists,
 * ensures the table exists via CreationTable, starts a transaction, builds a four-field Format and
 * passes the reader and format to InsertionParFichierParFormat in a single call. A false result or
 * any exception rolls the transaction back and is rethrown wrapped in a VisualValoException, and
 * the reader is closed in every case.
 */
using System;
using VisualValoSSR.DAL;
using System.IO;
using System.Windows.Forms;
using VisualValoSSR.Commun;
using VisualValoSSR.DOMAINE;
using System.Data;
using log4net;
using System.Diagnostics;



namespace VisualValoSSR.SERVICE
{
    public class TraSrv
    {

        public void Enregistrer(string fileName)
        {
            // Declared outside the try so the finally can close it; it stays null when the file
            // does not exist.
            StreamReader StreamReaderFichier = null;
            try
            {
                if (File.Exists(fileName))
                {
                    //Controler Table
                    CreationTable();

                    //Utiliser transaction
                    Etat.BaseEtab.DemarrerTransaction();

                    StreamReaderFichier = new StreamReader(fileName);
                    Format format = new Format();
                    // Each field is a name, a position and a length: NumSeqRha covers 0 to 6 and
                    // NumSeqRhs starts at 14, so positions 7 to 13 belong to no field; Valeur and
                    // Controle stay null.
                    format.ChampFormat.Add(new ChampFormat("NumSeqRha", 0, 7, DbType.String,null, null));
                    format.ChampFormat.Add(new ChampFormat("NumSeqRhs", 14, 3, DbType.String, null, null));
                    format.ChampFormat.Add(new ChampFormat("NumAdmin", 17, 20, DbType.String, null, null));
                    format.ChampFormat.Add(new ChampFormat("NumSemaine", 37, 6, DbType.String, null, null));
                    

                    if (!Etat.BaseEtab.InsertionParFichierParFormat(Requetes.INSERTION_TRA, StreamReaderFichier, format))
                        throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, Requetes.TABLE_TRA));
                }

                Etat.BaseEtab.ValiderTransaction();
                
            }
            catch (Exception ex)
            {
                Etat.BaseEtab.AnnulerTransaction();
                throw new VisualValoException(ex,Message.MESS_ERR_ENREGISTRER_TABLE + Requetes.TABLE_TRA);
            }

            finally
            {
                if (StreamReaderFichier != null)
                {
                    StreamReaderFichier.Close();
                }
            }
        }

        private void CreationTable()
        {
            // Takes the name of the current method, CreationTable, to use as the message of the
            // wrapping exception.
            string NomEncours = new StackFrame().GetMethod().Name;
            
            try
            {
                if (!Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_TRA))
                {
                    if (!Etat.BaseEtab.CreationNouvelleTable(Requetes.CREATION_TABLE_TRA))
                        throw new Exception(String.Format(MessageErreur.ERR_CREATION_TABLE, (Requetes.TABLE_TRA)));
                }

            }
            catch (Exception ex)
            {
                throw new VisualValoException(ex, NomEncours);
            }
        }

    }
}
