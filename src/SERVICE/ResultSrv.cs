using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using VisualValoSSR.Commun;
using VisualValoSSR.DAL;
using VisualValoSSR.Properties;

namespace VisualValoSSR.SERVICE
{
    public class ResultSrv
    {

        /// <summary>
        /// 
        /// Création de la table RESULT
        /// la table reçoit le numéro d'admin des fichiers RSS VALO importés par l'utilisateur
        /// 
        /// </summary>
        public void Enregistrer()
        {
            try
            {
                // Runs before the transaction starts, so a created RESULT table stays even if the
                // later steps roll back.
                CreationTable();
                

                // on utilise pour la requête d'insertion un champ utilisateur créé pour ensuite valoriser les NumEntrées avec les NumAdmin en une seule requête
                Etat.BaseEtab.DemarrerTransaction();
                // The OQN path needs HPF to exist. Otherwise the DAF insert runs, even when
                // the status is OQN.
                if (Settings.Default.Statut == ServConst.oqn && Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_HPF))
                {
                    // The insert must come before the NumEntree update, which overwrites the ''
                    // placeholders inserted here.
                    if (!Etat.BaseEtab.Insertion(Requetes.INSERT_TABLE_RESULT_OQN))
                    {
                        throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, Requetes.INSERT_TABLE_RESULT_OQN));
                    }

                    if (!Etat.BaseEtab.ExecuterRequete(Requetes.UPDATE_TABLE_RESULT_NUMENTREE))
                    {
                        throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, Requetes.UPDATE_TABLE_RESULT_NUMENTREE));
                    }
                }
                else if (!Etat.BaseEtab.Insertion(Requetes.INSERT_TABLE_RESULT_DAF))
                {
                    throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, Requetes.INSERT_TABLE_RESULT_DAF));
                }
                // The week blanking runs after either insert so that 'C' rows from both paths lose
                // their week.
                if (Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_RESULT))
                {
                    if (!Etat.BaseEtab.ExecuterRequete(Requetes.UPDATE_TABLE_RESULT_NUMSEMAINE))
                    {
                        throw new Exception(String.Format(Message.ERREUR_INSERTION_TABLE, Requetes.UPDATE_TABLE_RESULT_NUMSEMAINE));
                    }
                }
                // The inserts and updates are committed together. Any failure above rolls all of
                // them back through the catch.
                Etat.BaseEtab.ValiderTransaction();
            }
            catch (System.Exception anomalie)
            {
                // Rolls back before wrapping the exception, so RESULT never keeps a partial
                // insert.
                Etat.BaseEtab.AnnulerTransaction();
                throw new VisualValoException(anomalie, "Enregistrer");
            }
        }

        /// <summary>
        /// 
        /// Création de la table RESULT si elle n'existe pas
        /// 
        /// </summary>
        private void CreationTable()
        {
            try
            {
                //SI la table RESULT n'existe pas ON la créé
                if (!(Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_RESULT)))
                {
                    if (!Etat.BaseEtab.CreationNouvelleTable(Requetes.CREATION_TABLE_RESULT))
                    {
                        throw new Exception(String.Format(VisualValoSSR.DAL.MessageErreur.ERR_CREATION_TABLE, Requetes.TABLE_RESULT));
                    }   
                }                
            }
            catch (System.Exception anomalie)
            {
                throw new VisualValoException(anomalie, new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }


        /// <summary>
        /// 
        /// REQUETE SELECTION
        /// 
        /// </summary>
        public List<Result> RecupererResult()
        {
            
            try
            {
                //si on a importé quelque chose
                if (Etat.BaseEtab.VerificationTableExist(Requetes.TABLE_RESULT))
                {
                    // Rows are returned in whatever order SELECT_RESULT yields, which has no ORDER
                    // BY.
                    return this.TransformationEnListObjet(Etat.BaseEtab.Selection(Requetes.SELECT_RESULT));
                }
                else
                {
                    // Callers must handle null, which means nothing was imported. This is distinct
                    // from an empty list, which means the table exists but has no rows.
                    return null;
                }
            }
            catch (Exception anomalie)
            {
                throw new VisualValoException(anomalie, new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// 
        /// Resultat isu de la base et stocké dans l'objet Result
        /// pour utilisation dans Reporting
        /// 
        /// </summary>
        public List<Result> TransformationEnListObjet(List<List<Object>> list)
        {
            List<Result> ListResult = new List<Result>();

            try
            {
                // Each row must hold at least three columns in SELECT_RESULT order. A shorter row
                // throws, and the exception is wrapped.
                foreach (List<object> ligne in list)
                {
                    Result res = new Result();
                    res.NumAdmin = Convert.ToString(ligne[0]);
                    res.NumSemaine = Convert.ToString(ligne[1]);
                    res.NumEntree = Convert.ToString(ligne[2]);
                    ListResult.Add(res);

                }
            }
            catch (Exception anomalie)
            {
                throw new VisualValoException(anomalie, new System.Diagnostics.StackFrame().GetMethod().Name);
            }
            return ListResult;
        }
        /// <summary>
        /// Classe stockant les resultats du RSS
        /// </summary>
        public class Result
        {
            public String NumAdmin;
            public String NumSemaine;
            public String NumEntree;

            /// <summary>
            /// Fields start as "" so that an unfilled Result never carries null into reporting.
            /// </summary>
            public Result()
            {
                this.NumAdmin = "";
                this.NumSemaine = "";
                this.NumEntree = "";
                
            }

        }




    }
}
