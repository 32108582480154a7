using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Windows.Forms;
using System.IO;
using VisualValoSSR.Commun;
using VisualValoSSR.Commun.Global;
using VisualValoSSR.IDOMAINE;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace VisualValoSSR.DAL
{
    /// <summary>
    /// Holds one SQLite connection per instance and reuses the public command and reader fields for
    /// every call, so one instance must not serve two operations at once. The transaction field is
    /// static, so a transaction begun through any instance is picked up by the commands of all
    /// instances.
    /// </summary>
    public class GestionBase
    {
        /// <summary>
        /// Connection à la base courante
        /// </summary>
        public SQLiteConnection _connexion;
        /// <summary>
        /// Command en cours d'éxecution
        /// </summary>
        public SQLiteCommand _cmd;
        /// <summary>
        /// Résultat d'un select
        /// </summary>
        public SQLiteDataReader _datareader;
        /// <summary>
        /// Transaction en cours
        /// </summary>
        private static SQLiteTransaction _transactionSpecifique = null;

        #region Methode d'ouverture de connexion a une base

        /// <summary>
        /// Constructeur de la classe
        /// Etablit la connexion à la base
        /// </summary>
        /// <param name="fichierBase">fichier base de donnée</param>		
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public GestionBase(FileInfo fichierBase)
        {
            // Si la connexion n'a pas déjà été etablie, elle se fait à partir de la chaine de connexion
            if (_connexion == null)
            {
                ConnectionBase();
            }
        }

        /// <summary>
        /// Etablit la connexion à la base 
        /// </summary>
        /// <stereotype>méthode</stereotype>     
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ConnectionBase()
        {
            try
            {
                if (_connexion == null)
                {
                    _connexion = new SQLiteConnection(AccesCatalogueLocal.ConnectionStringSQLITE);
                    if (_connexion == null)
                    {
                        throw new Exception(MessageErreur.ERR_CNX_BASE);
                    }
                }
                if (_connexion.State == ConnectionState.Closed)
                {
                    // A connection that already exists is reopened only if it is closed. One that
                    // is already open is reused.
                    _connexion.Open();
                }
            }
            catch (System.Exception exc)
            {
                // Errors are only handed to VisualValoException, not rethrown. An instance can
                // therefore be built with a closed connection, and its later calls then fail in
                // TesteConnexionBase.
                new VisualValoException(exc, new StackFrame().GetMethod().Name + AccesCatalogueLocal.ConnectionStringSQLITE);
            }

        }

        /// <summary>
        /// Test si la connexion est deja établie
        /// </summary>      
        /// <stereotype>méthode</stereotype>  
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void TesteConnexionBase()
        {
            // Every query method except Selection calls this first, so an unopened or closed
            // connection fails with ERR_CNX_BASE before any command is built.
            if (_connexion == null)
            {
                throw new Exception(MessageErreur.ERR_CNX_BASE);
            }
            if (_connexion.State == ConnectionState.Closed)
            {
                throw new Exception(MessageErreur.ERR_CNX_BASE);
            }

        }

        /// <summary>
        /// Prépare la commande en fonction d'une transaction ou pas
        /// </summary>
        /// <stereotype>méthode</stereotype>     
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void PrepareCommande()
        {
            // While a shared transaction is open, commands are created on that transaction's
            // connection, so work done through this class joins it. Otherwise they use this
            // instance's own connection.
            if (_transactionSpecifique != null && _transactionSpecifique.Connection != null)
            {
                _cmd = _transactionSpecifique.Connection.CreateCommand();

            }
            else
            {
                _cmd = _connexion.CreateCommand();
            }
        }
        #endregion

        #region Methodes transaction

        /// <summary>
        /// Démarre une transaction
        /// </summary>
        /// <stereotype>méthode</stereotype>     
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DemarrerTransaction()
        {
            try
            {
                // Reopens a connection closed by AnnulerTransaction before beginning the new
                // transaction.
                if (_connexion.State != ConnectionState.Open)
                {
                    _connexion.Open();

                }
                // Stored in the static field so that every later command, from any instance, runs
                // inside this transaction until it is committed or rolled back.
                _transactionSpecifique = _connexion.BeginTransaction(IsolationLevel.ReadCommitted);

            }
            catch (System.Exception exc)
            {
                throw exc;
            }

        }

        /// <summary>
        /// Valide une transaction
        /// </summary>
        /// <stereotype>méthode</stereotype>     
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ValiderTransaction()
        {
            try
            {
                _transactionSpecifique.Commit();
                // Clearing the field lets the next bulk insert start and own its own transaction
                // again.
                _transactionSpecifique = null;

            }
            catch (System.Exception exc)
            {

                throw exc;
            }

        }

        /// <summary>
        /// Annule les actions d'une transaction
        /// </summary>
        /// <stereotype>méthode</stereotype>     
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void AnnulerTransaction()
        {
            try
            {
                if (_transactionSpecifique != null && _transactionSpecifique.Connection != null)
                {
                    _transactionSpecifique.Rollback();
                }
                if (_transactionSpecifique != null && _transactionSpecifique.Connection != null)
                {
                    // The rollback path also closes the connection. Later calls fail in
                    // TesteConnexionBase until DemarrerTransaction or ConnectionBase reopens it.
                    _transactionSpecifique.Connection.Close();
                }
                _transactionSpecifique = null;
            }
            catch (System.Exception exc)
            {
                throw exc;
            }

        }
        #endregion

        #region Manipulation base SQLite

        /// <summary>
        /// Fermeture de la base
        /// </summary>
        /// <stereotype>méthode</stereotype>     
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void FermetureBase()
        {
            try
            {

                if (_datareader != null)
                {
                    _datareader.Close();
                }
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (_connexion != null)
                {
                    _connexion.Close();
                }
            }
            catch (System.Exception exc)
            {
                new VisualValoException(exc, new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Ferme la connexion à la base
        /// </summary>
        /// <stereotype>méthode</stereotype>   
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool SuppressionBase()
        {
            try
            {
                // Only closes the connection. No file is deleted here.
                if (_connexion != null)
                {
                    _connexion.Close();
                }
                return true;
            }
            catch (System.Exception exc)
            {
                new VisualValoException(exc, new StackFrame().GetMethod().Name);
                return false;
            }
        }

        /// <summary>
        /// Vérifie l'existence d'une table dans la base
        /// </summary>
        /// <stereotype>méthode</stereotype>    
        /// <param name="NomTable">Nom de la table a tester</param> 
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool VerificationTableExist(string NomTable)
        {
            bool Retour = false;
            try
            {
                TesteConnexionBase();
                PrepareCommande();
                _cmd.CommandText = "SELECT NAME FROM sqlite_master WHERE TYPE='table' AND NAME= @NomTable";
                // The name is upper-cased before the lookup. The '=' comparison in SQLite is
                // case-sensitive, so only tables stored under an upper-case name are found.
                _cmd.Parameters.AddWithValue("@NomTable", NomTable.ToUpper());
                // ExecuteScalar returns null when no row matches, which means the table does not
                // exist.
                if (_cmd.ExecuteScalar() == null)
                {
                    Retour = false;
                }
                else
                {
                    Retour = true;
                }
            }
            catch (System.Exception exc)
            {
                // Lookup errors are reported but turned into false, so a failed check reads the
                // same as a missing table.
                new VisualValoException(exc, _cmd != null ? _cmd.CommandText : NomTable);
                Retour = false;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
            }
            return Retour;
        }

        /// <summary>
        /// Vérifie l'existence d'une base
        /// </summary>
        /// <stereotype>méthode</stereotype> 
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool VerificationBaseExist()
        {
            bool Retour = false;

            try
            {
                // Reports only whether a connection object exists, not whether it is open or
                // whether the file is present.
                if (_connexion != null)
                {
                    Retour = true;
                }
            }
            catch (System.Exception exc)
            {
                new VisualValoException(exc, new StackFrame().GetMethod().Name);
                throw exc;
            }
            return Retour;
        }

        /// <summary>
        /// Exécute un script de création de table 
        /// </summary>
        /// <stereotype>méthode</stereotype>    
        /// <param name="requeteCreation">Requete de création de table standard</param> 
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool CreationNouvelleTable(string requeteCreation)
        {
            bool Retour = false;
            try
            {
                TesteConnexionBase();
                PrepareCommande();
                _cmd.CommandText = requeteCreation;
                _cmd.ExecuteNonQuery();
                Retour = true;
            }
            catch (System.Exception exc)
            {
                new VisualValoException(exc, requeteCreation);
                throw exc;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
            }
            return Retour;
        }

        /// <summary>
        /// Suppression de la table passée en paramêtre
        /// </summary>
        /// <stereotype>méthode</stereotype>    
        /// <param name="Requete">Requete drop table standard</param> 
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool DropTable(string Requete)
        {
            bool Retour = false;
            try
            {
                TesteConnexionBase();
                PrepareCommande();
                _cmd.CommandText = Requete;
                _cmd.ExecuteNonQuery();
                Retour = true;
            }
            catch (System.Exception exc)
            {
                new VisualValoException(exc, Requete);
                throw exc;
            }
            finally
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
            }
            return Retour;
        }

        /// <summary>
        /// Nettoyage de la base : libération de espaces non utilisés 
        /// </summary>
        /// <stereotype>méthode</stereotype>  
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool NettoyerBase()
        {
            bool Retour = false;
            try
            {
                // SQLite refuses VACUUM inside a transaction, so this must not be called while the
                // shared transaction is open.
                Retour = ExecuterRequete("VACUUM", null);
            }
            catch (System.Exception exc)
            {
                new VisualValoException(exc, new StackFrame().GetMethod().Name);
                throw exc;
            }
            return Retour;
        }

		#endregion

		#region Methodes DML standards

		/// <summary>
		/// Execute une requête générique CRUD
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="Requete">Requete à exécuter</param>    
		/// <returns>True si la requête à réussi</returns>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public bool ExecuterRequete(string requete)
		{
			return ExecuterRequete(requete, null);
		}

		/// <summary>
		/// Execute une requête générique CRUD et remplit les paramètres selon le format passés en entrée.
		/// Difference avec le executeScalar, c'es que cette methodes sera utilisé pour executer n'importe quel requete sans self des paramètres automatique.
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="Requete">Requete à exécuter</param>
		/// <param name="format">objet contenant les noms et valeurs des champs dans la requete</param>
		/// <returns></returns>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public bool ExecuterRequete(string requete, IFormatFichier format)
		{
			bool retour = false;
			try
			{
				TesteConnexionBase();
				PrepareCommande();
				// With a null format the query runs with no parameters, so the SQL text must not
				// contain placeholders.
				if (format != null) {
					for (int i = 0; i < format.ChampsFormat.Count; i++)
					{
						_cmd.Parameters.Add(CreerParametreSQL(format.ChampsFormat[i]));
					}
				}
				
				_cmd.CommandText = requete;
			    _cmd.ExecuteNonQuery();                   
				retour = true;
			}
			catch (Exception exc)
			{
				new VisualValoException(exc, requete );
				throw exc ;
			}
			finally
			{
				if (_cmd != null)
				{
					_cmd.Dispose();
				}
			}
			return retour;
		}

		/// <summary>
		/// Execute une requête générique qui necessite de recuperer un scalaire.
		/// Il n'y aura pas de paramètre a remplir
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="Requete">Requete à exécuter</param>       
		/// <returns>Objet contenant le résultat de l'exécution, valeur scalaire, ou NULL</returns>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public object ExecuterRequeteScalar(string requete)
		{
			object retour = null;
			try
			{
				TesteConnexionBase();
				PrepareCommande();
				_cmd.CommandText = requete;
			    retour = _cmd.ExecuteScalar();				
			}
			catch (Exception exc)
			{
				new VisualValoException(exc, requete);
				throw exc;
			}
			finally
			{
				// Closes a reader left over from an earlier Selection on this instance.
				// ExecuteScalar itself does not use this field.
				if (_datareader != null)
				{
					_datareader.Close();
				}
				if (_cmd != null)
				{
					_cmd.Dispose();
				}
			}
			return retour;
		}

		/// <summary>
		/// Insertion dans une table 
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="Requete">Requete d'insertion standard</param>
		/// <param name="Format">Il sert a remplir les parametres de la requete si besoin</param>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public bool Insertion(string requete)
		{
			return Insertion(requete, new FormatFichier());
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public bool Insertion(string requete, IFormatFichier format)
		{
			bool retour = false;
			try
			{
				TesteConnexionBase();
				PrepareCommande();
				for (int i = 0; i < format.ChampsFormat.Count ; i++)
				{
					_cmd.Parameters.Add(CreerParametreSQL(format.ChampsFormat[i]));
				}
				_cmd.CommandText = requete;
				// Returns normally when no row is inserted. Only a result of -1 raises
				// ERR_INSERTION_TABLE.
				if (_cmd.ExecuteNonQuery() == -1)
				{
					throw new Exception(string.Format(MessageErreur.ERR_INSERTION_TABLE , _cmd.CommandText + _cmd.Parameters.ToString()));
				}
				retour = true;
			}
			catch (System.Exception exc)
			{
				new VisualValoException(exc, requete);
				throw exc;
			}
			finally
			{
				if (_cmd != null)
				{
					_cmd.Dispose();
				}
			}
			return retour;
		}

		/// <summary>
		/// Insertion des données contenues dans un fichier a plat dans le réferentiel RI courant en se basant sur le format FormatFichier passé en paramêtres et ce quel que soit sa taille
		/// </summary>
		/// <stereotype>méthode</stereotype>     
		/// <param name="Requete">Requete d'insertion contenant les paramètres à remplir, doit être standard</param>
		/// <param name="reader">Flux du fichier, les valeurs sont séparées par des ";" ou à position fixe</param>
		/// <param name="format">Format contenant les nom et types de donnée des paramêtres de la requete</param>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public bool InsertionParFichierParFormat(string Requete, StreamReader reader, IFormat format)
		{
			bool Retour = false;
			bool isTransaction = false;
			try
			{
				// If the caller has already started a transaction, the rows join it and committing
				// stays the caller's job. Only when none is open does this method begin, commit or
				// roll back, and dispose its own.
				if (_transactionSpecifique == null)
				{
					_transactionSpecifique = _connexion.BeginTransaction();
					isTransaction = true;
				}
				TesteConnexionBase();
				PrepareCommande();

				_cmd.CommandText = Requete;

				String line = "";
				_cmd.Parameters.Clear();
				for (int i = 0 ; i < format.ChampFormat.Count; i++)
				{
					_cmd.Parameters.Add(CreerParametreSQL (format.ChampFormat[i]));
				}
				// The statement is prepared once and reused for every line. Only the parameter
				// values change, and they are set by index, so the order of ChampFormat must match
				// the order the parameters were added in.
				_cmd.Prepare();

				while ((line = reader.ReadLine()) != null)
				{
					for (int i = 0; i < format.ChampFormat.Count; i++)
					{
						_cmd.Parameters[i].Value = RecupererValeurParametreSQL(format.ChampFormat[i], line);
					}

					// A line that inserts no row is treated as a failure. The whole file is then
					// rolled back when this method owns the transaction.
					if (_cmd.ExecuteNonQuery() == 0)
					{
						throw new System.Exception(string.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
					}
				}
				if (isTransaction)
				{
					_transactionSpecifique.Commit();

				}
				Retour = true;
			}
			catch (System.Exception exc)
			{
				// Rolls back only a transaction this method began, so a caller's own transaction
				// is left for the caller to cancel.
				if (isTransaction)
				{
					_transactionSpecifique.Rollback();
				}
				new VisualValoException(exc, Requete);
				throw exc;
			}
			finally
			{
				if (_cmd != null)
				{
					_cmd.Dispose();
				}
				// Disposes and clears only the transaction opened here, so the next call opens its
				// own again. A transaction supplied by the caller stays open.
				if (isTransaction)
				{
					_transactionSpecifique.Dispose();
					_transactionSpecifique = null;
				}
			}
			return Retour;
		}

		/// <summary>
		/// Insertion des données contenues dans une liste d'objet dans le réferentiel RI courant en se basant sur le format FormatFichier passé en paramêtres
		/// </summary>
		/// <stereotype>méthode</stereotype>     
		/// <param name="Requete">Requete d'insertion contenant les paramètres à remplir, doit être standard</param>
		/// <param name="lstformat">Liste de formats contenant les noms, types et valeurs des champs à insérer</param>
		[MethodImplAttribute(MethodImplOptions.NoInlining) ]
		public bool Insertion(string Requete, List<FormatFichier> lstformat)
		{
			bool Retour = false;
			bool IsTransaction = false;
			try
			{
				// An empty list inserts nothing, opens no transaction and still returns true.
				if (lstformat.Count != 0)
				{
					if (_transactionSpecifique == null)
					{
						_transactionSpecifique = _connexion.BeginTransaction();
						IsTransaction = true;
					}
					TesteConnexionBase();
					PrepareCommande();

                    // Parameters are built from the first element only. Every element must carry
                    // the same fields in the same order, because values are later set by index.
                    for (int i = 0; i < lstformat[0].ChampsFormat.Count ; i++)
                    {
                        _cmd.Parameters.Add(CreerParametreSQL(lstformat[0].ChampsFormat[i]));
                    }
					
					_cmd.CommandText = Requete;

					foreach (IFormatFichier unformat in lstformat)
					{
						for (int i = 0; i < unformat.ChampsFormat.Count; i++)
						{
							// Each element's Valeur gets the same type conversion as in
							// CreerParametreSQL.
							_cmd.Parameters[i].Value = RecupererValeurType(unformat.ChampsFormat[i]);
						}
						if (_cmd.ExecuteNonQuery() == -1)
						{
							throw new System.Exception(string.Format(MessageErreur.ERR_INSERTION_TABLE, _cmd.CommandText + _cmd.Parameters.ToString()));
						}
					}
					if (IsTransaction)
					{
						_transactionSpecifique.Commit();

					}
				}
				Retour = true;
			}
			catch (System.Exception exc)
			{
				// Rolls back only a transaction this method began, so a caller's own transaction
				// is left for the caller to cancel.
				if (IsTransaction)
				{
					_transactionSpecifique.Rollback();
				}
				new VisualValoException(exc, new StackFrame().GetMethod().Name);
				throw exc;
			}
			finally
			{
				if (_cmd != null)
				{
					_cmd.Dispose();
				}
				if (IsTransaction)
				{
					_transactionSpecifique.Dispose();
					_transactionSpecifique = null;
				}
			}
			return Retour;
		}

		/// <summary>
		/// Retourne une liste de liste d'objet contenant des paires de valeurs issus de la base logique.
		/// Chaque ligne de la liste correspond à une ligne dans le datareader, les colonne sont des objets de la liste.
		/// Pour recuperer une liste d'enregistrement prédéfini il faut fournir un format en entrée.
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="Requete">Requete de sélection</param>
		/// <param name="Format">Objet contenant les noms et valeurs des champs dans la requete, null si pas de paramètres a remplir</param>
		/// <returns>Retourne une liste de liste d'objet contenant des paires de valeurs issus de la base logique</returns>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public List<List<object>> Selection(string requete)
		{
			return Selection(requete, null);
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public List<List<object>> Selection(string requete, IFormatFichier format)
		{
			List<List<object>> liste = new List<List<object>>();
			try
			{
				// Builds the command directly on this instance's connection. It neither checks the
				// connection state nor goes through the shared transaction.
				_cmd = _connexion.CreateCommand();
				if (format != null) {
					for (int i = 0; i < format.ChampsFormat.Count; i++)
					{
						_cmd.Parameters.Add(CreerParametreSQL(format.ChampsFormat[i]));
					}
				}
				_cmd.CommandText = requete;
				_datareader = _cmd.ExecuteReader();
				
				if (_datareader == null)
				{
					throw new Exception(string.Format(MessageErreur.ERR_SELECTION_TABLE, requete));

				}
				_cmd.Prepare();
				while (_datareader.Read())
				{
					List<object> colonne = new List<object>();
					for (int i = 0; i < _datareader.FieldCount; i++)
					{
						// NULL columns come back as DBNull.Value, not null. Each inner list holds
						// one row, with its columns in the order the query selects them.
						colonne.Add(_datareader.GetValue(i));
					}
					liste.Add(colonne);
				}
			}
			catch (System.Exception exc)
			{
				new VisualValoException(exc, requete);
				throw exc;
			}
			finally
			{
				if (_datareader != null)
				{
					_datareader.Close();
				}
				if (_cmd != null)
				{
					_cmd.Dispose();
				}
			}
			return liste;
		}

	
		/// <summary>
		/// Retourne un objet contenant le résultat d'une requête SQL, qui peut être une valeur scalaire
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="Requete">Requete de sélection</param>
		/// <param name="Format">Objet contenant les noms et valeurs des champs dans la requete, null si pas de paramètres a remplir</param>
		/// <returns>Objet contenant le résultat de la requête, valeur scalaire, ou NULL</returns>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public object SelectionScalar(string requete)
		{
			return SelectionScalar(requete, null);
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public object SelectionScalar(string requete, IFormatFichier format)
		{
			object Retour = null;
			try
			{
				TesteConnexionBase();
				PrepareCommande();

				if (format != null) {
					for (int i = 0; i < format.ChampsFormat.Count; i++)
					{
						_cmd.Parameters.Add(CreerParametreSQL(format.ChampsFormat[i]));
					}
				}

				_cmd.CommandText = requete;
				// Returns null when the query yields no row, and DBNull.Value when the first
				// column is NULL.
				Retour = _cmd.ExecuteScalar();
			}
			catch (Exception exc)
			{
				new VisualValoException(exc, requete);
				throw exc ;
			}
			finally
			{
				if (_datareader != null)
				{
					_datareader.Close();
				}
				if (_cmd != null)
				{
					_cmd.Dispose();
				}
			}
			return Retour;
		}

        /// <summary>
        /// Retourne un scalaire
        /// </summary>
        /// <stereotype>méthode</stereotype> 
        /// <param name="Requete">Requete renvoyant le result de count</param>
        /// <returns>Scalaire</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining) ]
        public int SelectionCount(string Requete)
        {
            return SelectionCount(Requete, new FormatFichier());
        } 

        /// <summary>
        /// Retourne un scalaire
        /// </summary>
        /// <stereotype>méthode</stereotype> 
        /// <param name="Requete">Requete renvoyant le result de count</param>
        /// <returns>Scalaire</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public int SelectionCount(string Requete, IFormatFichier format)
        {
            // Convert.ToInt32 turns a null result (no row) into 0. A DBNull result throws
            // InvalidCastException.
            return Convert.ToInt32(SelectionScalar(Requete, format));
        } 
	#endregion

        #region Utilitaires

        /// <summary>
		/// Crée un parametre SQL à remplir à partir de la position et longueur du champ qui corresponds a la ligne passée en parametre ligne
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="iChampFormat">Nom, type et position du champ</param>
		/// <param name="ligne">La ligne contenant le value du champp</param>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private SQLiteParameter CreerParametreSQL(IChampFormat iChampFormat, string ligne)
		{
			if (iChampFormat.Longueur > 0)
			{
				iChampFormat.Valeur = ligne.Substring(iChampFormat.Position, iChampFormat.Longueur);
			}
			else
			{
				// Unlike RecupererValeurParametreSQL, this takes the ';' field directly and throws
				// IndexOutOfRangeException when the line has too few fields.
				iChampFormat.Valeur = ligne.Split(';')[iChampFormat.Position];
			}

			return CreerParametreSQL(iChampFormat);
		}

		/// <summary>
		/// Recupère la valeur d'un parametre SQL à partir de la position et longueur du champ qui corresponds a la ligne passée en parametre ligne
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="iChampFormat">Nom, type et position du champ</param>
		/// <param name="ligne">La ligne contenant le value du champp</param>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private object RecupererValeurParametreSQL(IChampFormat iChampFormat, string ligne)
		{
			object Retour = null;
			try
			{
				// A positive Longueur means a fixed-width field: Position is a zero-based
				// character offset. For example, Position 3 with Longueur 2 on "ABCDEFG" gives
				// "DE", and a line too short for the range throws. Otherwise Position is the index
				// of a ';'-separated field.
				if (iChampFormat.Longueur > 0)
				{
					iChampFormat.Valeur = ligne.Substring(iChampFormat.Position, iChampFormat.Longueur);
				}
				else
				{
					String[] lstData = ligne.Split(';');
					if (iChampFormat.Position >= 0)
					{
						// A missing trailing field becomes an empty string instead of failing. For
						// example, "a;b" with Position 4 gives "". A negative Position leaves
						// Valeur as it was.
						if (lstData.Length > iChampFormat.Position)
						{
							iChampFormat.Valeur = lstData[iChampFormat.Position];
						}
						else
						{
							iChampFormat.Valeur = "";
						}
					}
				}
				Retour = RecupererValeurType(iChampFormat);
			}
			catch (Exception exc)
			{
				throw exc;
			}

			return Retour;
		}


		/// <summary>
		/// Crée un parametre SQL à remplir à partir du value du champ contenu dans l'objet iChampFormat
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="iChampFormat">Nom, type et position du champ</param>
		/// <returns>Parametre SQL préparé</returns>
		[MethodImplAttribute(MethodImplOptions.NoInlining) ]
		private SQLiteParameter CreerParametreSQL(IChampFormat iChampFormat)
		{
			SQLiteParameter Retour = new SQLiteParameter();
			try
			{
				Retour.DbType = iChampFormat.TypeDonnees;
				// The name must match the placeholder in the SQL text, written as "@" followed by
				// Nom.
				Retour.ParameterName = "@" + iChampFormat.Nom;
				if (iChampFormat.Valeur == null)
				{
					Retour.Value = DBNull.Value;
				}
				else if (iChampFormat.TypeDonnees == DbType.DateTime)
				{
					// An empty date string is stored as NULL rather than failing the parse.
					if (iChampFormat.Valeur.ToString() == String.Empty)
					{
						Retour.Value = DBNull.Value;
					}
					else
					{
						try
						{
							Retour.Value = DateTime.Parse(iChampFormat.Valeur.ToString());
						}
						catch (FormatException)
						{
							try
							{
								// The fallback reads an 8-digit "ddMMyyyy" style value. For
								// example, "25122020" becomes "25/12/2020" and is parsed with the
								// current culture. A value shorter than 8 characters throws
								// ArgumentOutOfRangeException, which is not caught here and
								// propagates.
								Retour.Value = DateTime.Parse(iChampFormat.Valeur.ToString().Substring(0, 2) + "/" +
																  iChampFormat.Valeur.ToString().Substring(2, 2) + "/" +
																  iChampFormat.Valeur.ToString().Substring(4, 4));
							}
							catch (FormatException)
							{
								Retour.Value = DBNull.Value;
							}
						}
					}
				}
				else if (iChampFormat.TypeDonnees == DbType.Int32)
				{
					try
					{
						// Only FormatException maps to NULL. A number too large for Int32 raises
						// OverflowException, which propagates.
						Retour.Value = int.Parse(iChampFormat.Valeur.ToString());
					}
					catch (FormatException)
					{
						// Text that is not an integer, including an empty string, is stored as
						// NULL.
						Retour.Value = DBNull.Value;
					}
				}
				else if (iChampFormat.TypeDonnees == DbType.Int64)
				{
					try
					{
						Retour.Value = Int64.Parse(iChampFormat.Valeur.ToString());
					}
					catch (FormatException)
					{
						Retour.Value = DBNull.Value;
					}
				}
				else if (iChampFormat.TypeDonnees == DbType.Decimal)
				{
					try
					{
					    // Convert.ToDecimal uses the current culture, so the decimal separator in
					    // the file must match it.
					    Retour.Value = Convert.ToDecimal(iChampFormat.Valeur.ToString());
					}
					catch (FormatException)
					{
						Retour.Value = DBNull.Value;
					}
				}
				else if (iChampFormat.TypeDonnees == DbType.Boolean)
				{
					// bool.Parse accepts only "True" or "False" (case-insensitive, surrounding
					// spaces allowed). The result is stored as 1 or 0. Any other text, including
					// an empty string, throws FormatException, which propagates.
					if (bool.Parse(iChampFormat.Valeur.ToString()))
					{
						Retour.Value = 1;
					}
					else
					{
						Retour.Value = 0;
					}
				}
			    else if (iChampFormat.TypeDonnees == DbType.Binary)
                {
                    // Binary values are passed through unchanged, not converted to a string.
                    Retour.Value = iChampFormat.Valeur;

                }
				else
				{
				    // Every other DbType is sent as the text form of Valeur.
				    Retour.Value = iChampFormat.Valeur.ToString();
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}

			return Retour;
		}

		/// <summary>
		/// Retourne un objet converti dans le même type que le champ type.
		/// </summary>
		/// <stereotype>méthode</stereotype> 
		/// <param name="iChampFormat">Nom, type et position du champ</param>
		/// <returns>Valeur format"typée"</returns>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private object RecupererValeurType(IChampFormat iChampFormat)
		{
			object Retour = null;
			try
			{
				// Mirrors CreerParametreSQL but returns only the value, for reuse with an already
				// prepared parameter.
				if (iChampFormat.Valeur == null)
				{
					Retour = DBNull.Value;
				}
				else if (iChampFormat.TypeDonnees == DbType.DateTime)
				{
					if (iChampFormat.Valeur.ToString() == String.Empty)
					{
						Retour = DBNull.Value;
					}
					else
					{
						try
						{
							Retour = DateTime.Parse(iChampFormat.Valeur.ToString());
						}
						catch (FormatException)
						{
							try
							{
								// Same "ddMMyyyy" fallback as in CreerParametreSQL, with the same
								// exception for values shorter than 8 characters.
								Retour = DateTime.Parse(iChampFormat.Valeur.ToString().Substring(0, 2) + "/" +
																  iChampFormat.Valeur.ToString().Substring(2, 2) + "/" +
																  iChampFormat.Valeur.ToString().Substring(4, 4));
							}
							catch (FormatException)
							{
								Retour = DBNull.Value;
							}
						}
					}
				}
				else if (iChampFormat.TypeDonnees == DbType.Int32)
				{
					try
					{
						Retour = int.Parse(iChampFormat.Valeur.ToString());
					}
					catch (FormatException)
					{
						// Unparsable integers become NULL; overflow still throws.
						Retour = DBNull.Value;
					}
				}
				else if (iChampFormat.TypeDonnees == DbType.Int64)
				{
					try
					{
						Retour = Int64.Parse(iChampFormat.Valeur.ToString());
					}
					catch (FormatException)
					{
						Retour = DBNull.Value;
					}
				}
				else if (iChampFormat.TypeDonnees == DbType.Decimal)
				{
					try
					{
					    Retour = Convert.ToDecimal(iChampFormat.Valeur.ToString());
					}
					catch (FormatException)
					{
						Retour = DBNull.Value;
					}
				}
				else if (iChampFormat.TypeDonnees == DbType.Boolean)
				{
					if (bool.Parse(iChampFormat.Valeur.ToString()))
					{
						Retour = 1;
					}
					else
					{
						Retour = 0;
					}
				}
                else if (iChampFormat.TypeDonnees == DbType.Binary)
                {
                    // The cast throws InvalidCastException unless Valeur already holds a byte
                    // array.
                    Retour = (byte[])iChampFormat.Valeur;
                }
				else
				{
				    // Every other DbType is returned as the text form of Valeur.
				    Retour = iChampFormat.Valeur.ToString();
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}

			return Retour;
		}
		#endregion


    }
}
