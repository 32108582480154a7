/*
 * Loads a file into the VALO table through Etat.BaseEtab. Enregistrer ensures the table exists,
 * starts a transaction, skips the first line, then calls InsertionParFichierParFormat repeatedly
 * with a fresh three-field Format until the reader reaches end of stream, committing only after
 * the loop. A false result or any exception rolls back and is rethrown inside a
 * VisualValoException; the finally closes the reader.
 */
using System;
using System.Text;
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
    public class ValoSrv
    {


        public void Enregistrer(string fileName)
        {
            StreamReader StreamReaderFichier = null;

            try
            {
                if (File.Exists(fileName))
                {
                    //Controler Table
                    CreationTable();

                    Etat.BaseEtab.DemarrerTransaction();
                    // Encoding.Default reads with the system's default code page instead of the
                    // StreamReader's UTF-8 default.
                    StreamReaderFichier = new StreamReader(fileName, Encoding.Default);

                    //sauter la premiere ligne

                    StreamReaderFichier.ReadLine();

                    // The loop ends only when the shared reader is exhausted, so each pass relies
                    // on the insertion call reading lines from it.
                    while (StreamReaderFichier.EndOfStream == false)
                    {
                        // Built anew each pass: SignatureArchive covers 0 to 31, SignatureRHS 33
                        // to 52 and TypeHosp 54, leaving positions 32 and 53 in no field.
                        Format format = new Format();
                        format.ChampFormat.Add(new ChampFormat("SignatureArchive", 0, 32, DbType.String, null, null));
                        format.ChampFormat.Add(new ChampFormat("SignatureRHS", 33, 20, DbType.String, null, null));
                        format.ChampFormat.Add(new ChampFormat("TypeHosp", 54, 1, DbType.String, null, null));
                        if (!Etat.BaseEtab.InsertionParFichierParFormat(Requetes.INSERTION_VALO, StreamReaderFichier, format))
                            throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, Requetes.TABLE_VALO));

                    }

                    // The commit sits inside the existence check, so a missing file leads to no
                    // transaction call at all.
                    Etat.BaseEtab.ValiderTransaction();
                }
            }
            catch (Exception ex)
            {
                Etat.BaseEtab.AnnulerTransaction();
                throw new VisualValoException(ex,Message.MESS_ERR_ENREGISTRER_TABLE + Requetes.TABLE_VALO);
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
            string NomEncours = new StackFrame().GetMethod().Name;
            
            try
            {
                if (!Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_VALO))
                {
                    if (!Etat.BaseEtab.CreationNouvelleTable(Requetes.CREATION_TABLE_VALO))
                        throw new Exception(String.Format(MessageErreur.ERR_CREATION_TABLE, (Requetes.TABLE_VALO)));
                }

            }
            catch (Exception ex)
            {
                throw new VisualValoException(ex, NomEncours);
            }
        }

        
    }
}
