/*
 * SQL text, kept as constants, for five tables: each group gives a table name, a CREATE with an
 * index, and a parameterized insert. RESULT is built by joining VALO to STA on SignatureRHS and
 * STA to TRA on the NumSeqRha and NumSeqRhs pair, so those three must be filled first; HPF only
 * feeds the later NumEntree update.
 */
using System.Linq;

namespace VisualValoSSR.SERVICE
{
    public class Requetes
    {
        //Requetes TRA
        public const string TABLE_TRA = "TRA";
        public const string CREATION_TABLE_TRA = "CREATE TABLE TRA (NumSeqRha varchar(7), NumSeqRhs varchar(3),NumAdmin varchar(20), NumSemaine varchar(6) ); CREATE INDEX IDX_TRA_NUM_SEQ on TRA (NumSeqRha, NumSeqRhs);";
        /// <summary>
        /// Neither TRA nor its index is unique, so OR REPLACE has nothing to conflict with and each
        /// call adds a row.
        /// </summary>
        public const string INSERTION_TRA = "INSERT or replace  INTO TRA (NumSeqRha, NumSeqRhs, NumAdmin, NumSemaine) values (@NumSeqRha,@NumSeqRhs, @NumAdmin, @NumSemaine)";


        //Requetes STA
        public const string TABLE_STA = "STA";
        public const string CREATION_TABLE_STA = "CREATE TABLE STA (NumSeqRha varchar(7), NumSeqRhs varchar(3),SignatureRHS varchar(20)); CREATE INDEX IDX_STA_NUM_SEQ on STA (NumSeqRha, NumSeqRhs);";
        public const string INSERTION_STA = "INSERT OR REPLACE INTO STA (NumSeqRha,NumSeqRhs,SignatureRHS) values (@NumSeqRha,@NumSeqRhs,@SignatureRHS)";


        //Gestion HPF
        public const string TABLE_HPF = "HPF";
        public const string CREATION_TABLE_HPF = "CREATE TABLE HPF (NumAdmin varchar(20), NumEntree varchar(9)); CREATE INDEX IDX_HPF_NUM_ADMIN on HPF (NumAdmin);";
        public const string INSERTION_HPF = "INSERT or replace  INTO HPF (NumAdmin,NumEntree) values (@NumAdmin,@NumEntree)";
        /// <summary>
        /// Removes every copy of a repeated NumAdmin, not just the extras: rows (A,1), (A,2), (B,3)
        /// leave only (B,3).
        /// </summary>
        public const string DELETE_HPF_NUMADMIN = "DELETE FROM HPF WHERE NumAdmin IN (SELECT NumAdmin FROM HPF group by NumAdmin  having count(*) >1)";
        /// <summary>
        /// Same rule for NumEntree, so after both deletes each NumAdmin and each NumEntree appears
        /// at most once.
        /// </summary>
        public const string DELETE_HPF_NUMENTREE = "DELETE FROM HPF WHERE NumEntree IN (SELECT NumEntree FROM HPF group by NumEntree  having count(*) >1)";

        //Gestion de Table VALO
        public const string TABLE_VALO = "VALO";
        public const string CREATION_TABLE_VALO = "CREATE TABLE VALO (SignatureArchive,SignatureRHS,TypeHosp); CREATE INDEX IDX_VALO_SIGN on VALO(SignatureArchive); ";
        public const string INSERTION_VALO = "INSERT OR REPLACE INTO VALO (SignatureArchive,SignatureRHS, TypeHosp) values (@SignatureArchive, @SignatureRHS, @TypeHosp)";

        //Gestion RESULT
        public const string TABLE_RESULT = "RESULT";
        public const string CREATION_TABLE_RESULT = "CREATE TABLE RESULT (NumAdmin varchar(20), NumSemaine varchar(6), NumEntree varchar(20), TypeHosp varchar(1));CREATE INDEX IDX_RESULT on RESULT(NumAdmin); ";
        /// <summary>
        /// NumEntree is filled with t.NumAdmin here.
        /// </summary>
        public const string INSERT_TABLE_RESULT_DAF = " INSERT OR REPLACE INTO RESULT (NumAdmin,NumSemaine,NumEntree, TypeHosp) select  t.NumAdmin, t.NumSemaine, t.NumAdmin, v.TypeHosp FROM VALO v, STA s, TRA t WHERE v.SignatureRHS = s.SignatureRHS AND   s.NumSeqRha = t.NumSeqRha AND   s.NumSeqRhs = t.NumSeqRhs";
        /// <summary>
        /// NumEntree starts as '' and is set afterwards by UPDATE_TABLE_RESULT_NUMENTREE.
        /// </summary>
        public const string INSERT_TABLE_RESULT_OQN = " INSERT INTO RESULT (NumAdmin,NumSemaine,NumEntree, TypeHosp) select  t.NumAdmin, t.NumSemaine, '', v.TypeHosp FROM VALO v, STA s, TRA t WHERE v.SignatureRHS = s.SignatureRHS AND   s.NumSeqRha = t.NumSeqRha AND   s.NumSeqRhs = t.NumSeqRhs ";
        /// <summary>
        /// A RESULT row with no matching HPF NumAdmin gets NULL, since the scalar subquery then
        /// returns no row.
        /// </summary>
        public const string UPDATE_TABLE_RESULT_NUMENTREE = "update RESULT set  NumEntree= (select NumEntree from HPF where NumAdmin = RESULT.NumAdmin)";
        public const string UPDATE_TABLE_RESULT_NUMSEMAINE = "update RESULT set  NumSemaine= '' WHERE TypeHosp = 'C'";
        /// <summary>
        /// Column order must match the indexes 0, 1, 2 read in ResultSrv.TransformationEnListObjet.
        /// </summary>
        public const string SELECT_RESULT = "SELECT NumAdmin, NumSemaine, NumEntree FROM RESULT";
    }
}
