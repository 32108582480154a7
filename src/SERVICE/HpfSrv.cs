/*
 * Reads a fixed-width file line by line, keeps each distinct pair of a 20-character identifier and
 * the 9 characters that follow it, and inserts those pairs into the HPF table through the shared
 * Etat.BaseEtab connection. Enregistrer first ensures the table exists via CreationTable, then
 * opens a transaction, inserts the rows, runs two clean-up queries and commits. Any failure rolls
 * the transaction back and is rethrown wrapped in VisualValoException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Reflection;


using VisualValoSSR.Commun;
using VisualValoSSR.DAL;
using VisualValoSSR.DOMAINE;
using VisualValoSSR.IDOMAINE;
using VisualValoSSR.SERVICE;

namespace VisualValoSSR.SERVICE
{
    /// <summary>
    /// Loads the HPF identifier file and then keeps one NumEntree per NumAdmin, all in one
    /// transaction.
    /// </summary>
    public class HpfSrv
    {
        #region public
         public void Enregistrer(string fileName)
        {
            Dictionary<string, string> listeHpf = new Dictionary<string, string>();
            string line = String.Empty;
            StreamReader sr = null;
            try
            {
                if (File.Exists(fileName))
                {
                    CreationTable();

                    Etat.BaseEtab.DemarrerTransaction();

                    sr = new StreamReader(fileName);

                    while ((line = sr.ReadLine()) != null)
                    {
                        // Characters 0 to 19 plus characters 20 to 28 form the key. For example, a
                        // line of 20 'A's followed by 123456789 gives the key AAAA…A#123456789 and
                        // the value 123456789. A line shorter than 29 characters makes Substring
                        // throw, which rolls the whole load back.
                        string clef = line.Substring(0, 20) + "#" + line.Substring(20, 9);
                        if (!listeHpf.ContainsKey(clef))
                            listeHpf.Add(clef, line.Substring(20, 9));

                    }

                    string sql = "INSERT INTO HPF VALUES ({1}, {2})";
                    string sqlVal = "";
                    foreach (string key in listeHpf.Keys)
                    {
                        // Each row gets the key's first 20 characters and the 9-character value,
                        // with single quotes doubled so they stay inside the SQL string literals.
                        sqlVal = sql.Replace("{1}", "'" + key.Substring(0, 20).Replace("'", "''") + "'").Replace("{2}", "'" + listeHpf[key].Replace("'", "''") + "'");
                        if (!Etat.BaseEtab.Insertion(sqlVal))
                            throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, sql));
                    }
                    
                    if (Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_HPF))
                        if (!Etat.BaseEtab.ExecuterRequete(Requetes.DELETE_HPF_NUMADMIN))
                            throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, Requetes.DELETE_HPF_NUMADMIN));
                    
                    // Runs after the NumAdmin clean-up, so each remaining entry number maps to one
                    // NumAdmin.
                    if (Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_HPF))
                        if (!Etat.BaseEtab.ExecuterRequete(Requetes.DELETE_HPF_NUMENTREE))
                            throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, Requetes.DELETE_HPF_NUMENTREE));
                }
                Etat.BaseEtab.ValiderTransaction();
            }
            catch (Exception ex)
            {
                // Undoes every insert and delete made since DemarrerTransaction, so a bad line
                // leaves the HPF rows as they were before the load.
                Etat.BaseEtab.AnnulerTransaction();
                throw new VisualValoException(ex, "Chargement des finess ");
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }
        #endregion
        #region private

        /// <summary>
        /// Creates the HPF table only when it does not yet exist. It runs before the transaction is
        /// opened, and a failed creation is wrapped with this method's name.
        /// </summary>
        private void CreationTable()
        {
            const string nomTable = "HPF";

            try
            {
                if (!Etat.BaseEtab.VerificationTableExist(nomTable))
                    if (!Etat.BaseEtab.CreationNouvelleTable(Requetes.CREATION_TABLE_HPF))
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
