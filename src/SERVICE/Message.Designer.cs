namespace VisualValoSSR.SERVICE {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Message {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Message() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VisualValoSSR.SERVICE.Message", typeof(Message).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajout au panier annulé.
        /// </summary>
        internal static string AJOUT_PANIER_ANNULE {
            get {
                return ResourceManager.GetString("AJOUT_PANIER_ANNULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de retrouver l&apos;archive des signatures Valo.
        /// </summary>
        internal static string ARCHIVE_INTROUVABLE {
            get {
                return ResourceManager.GetString("ARCHIVE_INTROUVABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucun fichier xml aux formats attendus n&apos;a été importé.
        /// </summary>
        internal static string AUCUN_FICHIER {
            get {
                return ResourceManager.GetString("AUCUN_FICHIER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de localiser ePOP. Vérifiez votre répertoire d&apos;installation.
        /// </summary>
        internal static string EMPLACEMENT_EPOP {
            get {
                return ResourceManager.GetString("EMPLACEMENT_EPOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La signature du fichier {0} est null.
        /// </summary>
        internal static string ERR_SIGNATURE_NULL {
            get {
                return ResourceManager.GetString("ERR_SIGNATURE_NULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur bloquante : {0}.
        /// </summary>
        internal static string ERREUR_BLOQUANTE {
            get {
                return ResourceManager.GetString("ERREUR_BLOQUANTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Msg : {0} / Détail : {1}.
        /// </summary>
        internal static string ERREUR_CREATION_TABLE {
            get {
                return ResourceManager.GetString("ERREUR_CREATION_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La suppression de la table temporaire de référence {0} a échoué..
        /// </summary>
        internal static string ERREUR_DROP_TABLE {
            get {
                return ResourceManager.GetString("ERREUR_DROP_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de présence du fichier : {0}.
        /// </summary>
        internal static string ERREUR_FICHIER_IMPORT_INTROUVABLE {
            get {
                return ResourceManager.GetString("ERREUR_FICHIER_IMPORT_INTROUVABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier d&apos;identification est introuvable..
        /// </summary>
        internal static string ERREUR_IDENTIFICATION_INTROUVABLE {
            get {
                return ResourceManager.GetString("ERREUR_IDENTIFICATION_INTROUVABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Msg : {0} / Détail: {1}.
        /// </summary>
        internal static string ERREUR_INSERTION_TABLE {
            get {
                return ResourceManager.GetString("ERREUR_INSERTION_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de présence du fichier STA : {0}.
        /// </summary>
        internal static string ERREUR_STA_FICHIER_INTROUVABLE {
            get {
                return ResourceManager.GetString("ERREUR_STA_FICHIER_INTROUVABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de présence du fichier : {0}.
        /// </summary>
        internal static string ERREUR_TRA_FICHIER_INTROUVABLE {
            get {
                return ResourceManager.GetString("ERREUR_TRA_FICHIER_INTROUVABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La mise à jour du référentiel identification a échoué..
        /// </summary>
        internal static string ERREUR_UPDATE_IDENT {
            get {
                return ResourceManager.GetString("ERREUR_UPDATE_IDENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;exportation s&apos;est mal passée. Vérifiez que vous ayez bien les droits sur le dossier.
        /// </summary>
        internal static string EXPORT_PARAM_KO {
            get {
                return ResourceManager.GetString("EXPORT_PARAM_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;exportation s&apos;est bien passée.
        /// </summary>
        internal static string EXPORT_PARAM_OK {
            get {
                return ResourceManager.GetString("EXPORT_PARAM_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La base de données a bien été générée avec la table RESULT.
        /// </summary>
        internal static string GENERATION_BASE_OK {
            get {
                return ResourceManager.GetString("GENERATION_BASE_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;enregistrement du référentiel identification a bien été effectué.
        /// </summary>
        internal static string IDENTIFICATION_ENREGISTREMENT_OK {
            get {
                return ResourceManager.GetString("IDENTIFICATION_ENREGISTREMENT_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;importation s&apos;est mal passée. Vérifiez que vous ayez bien les droits sur le dossier.
        /// </summary>
        internal static string IMPORT_PARAM_KO {
            get {
                return ResourceManager.GetString("IMPORT_PARAM_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;importation s&apos;est bien passée.
        /// </summary>
        internal static string IMPORT_PARAM_OK {
            get {
                return ResourceManager.GetString("IMPORT_PARAM_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de dézipper le fichier :.
        /// </summary>
        internal static string IMPOSSIBLE_DEZIPPER {
            get {
                return ResourceManager.GetString("IMPOSSIBLE_DEZIPPER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de démarrer l&apos;application ePOP.
        /// </summary>
        internal static string IMPOSSIBLE_LANCEMENT_EPOP {
            get {
                return ResourceManager.GetString("IMPOSSIBLE_LANCEMENT_EPOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recherche du répertoire ePOP.
        /// </summary>
        internal static string MSG_DIALOG_REPERTOIRE {
            get {
                return ResourceManager.GetString("MSG_DIALOG_REPERTOIRE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier RSS n&apos;a pas pu être généré à partir du{0} valorisé.
        /// </summary>
        internal static string MSG_ERREUR_TRANSMISSION_SIGNATURE {
            get {
                return ResourceManager.GetString("MSG_ERREUR_TRANSMISSION_SIGNATURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le FINESS de l&apos;établissement doit comporter 9 caractères..
        /// </summary>
        internal static string MSG_FINESS_ERREUR {
            get {
                return ResourceManager.GetString("MSG_FINESS_ERREUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de saisir un FINESS correct..
        /// </summary>
        internal static string MSG_FINESS_MAL_SAISI {
            get {
                return ResourceManager.GetString("MSG_FINESS_MAL_SAISI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de saisir le FINESS de sa structure administrative de rattachement..
        /// </summary>
        internal static string MSG_SAISI_FINESS {
            get {
                return ResourceManager.GetString("MSG_SAISI_FINESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de Choisir la Catégorie de l&apos;établissement..
        /// </summary>
        internal static string MSG_SAISI_STATUT_ETABLISSEMENT {
            get {
                return ResourceManager.GetString("MSG_SAISI_STATUT_ETABLISSEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de sélectionner un emplacement :.
        /// </summary>
        internal static string MSG_SELECT_EMPLACEMENT {
            get {
                return ResourceManager.GetString("MSG_SELECT_EMPLACEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de selectionner au moins le thème des archives..
        /// </summary>
        internal static string MSG_THEME_SELECT {
            get {
                return ResourceManager.GetString("MSG_THEME_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur lors du traitement :.
        /// </summary>
        internal static string MSG_TRAITEMENT_ERREUR {
            get {
                return ResourceManager.GetString("MSG_TRAITEMENT_ERREUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier RSS a bien été généré dans :{0}.
        /// </summary>
        internal static string MSG_TRAITEMENT_FICHIER_RSS_OK {
            get {
                return ResourceManager.GetString("MSG_TRAITEMENT_FICHIER_RSS_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier &apos;Valo.xml&apos; généré avec succès !.
        /// </summary>
        internal static string MSG_XML_GENERER_OK {
            get {
                return ResourceManager.GetString("MSG_XML_GENERER_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de vérifier que ePOP est correctement installé. Vous n&apos;avez pas l&apos;autorisation d&apos;accéder au fichier de paramètres.
        /// </summary>
        internal static string NOT_AUTHORISATION {
            get {
                return ResourceManager.GetString("NOT_AUTHORISATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les paramètres ont bien été enregistrés..
        /// </summary>
        internal static string PARAM_ENREGISTRER_OK {
            get {
                return ResourceManager.GetString("PARAM_ENREGISTRER_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Emplacement correct: {0}.
        /// </summary>
        internal static string PARAM_REP_OK {
            get {
                return ResourceManager.GetString("PARAM_REP_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de remplir le champ FINESS..
        /// </summary>
        internal static string REMPLIR_FINESS {
            get {
                return ResourceManager.GetString("REMPLIR_FINESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de saisir l&apos;identification de la structure exploitante..
        /// </summary>
        internal static string REMPLIR_IDENTIFICATION {
            get {
                return ResourceManager.GetString("REMPLIR_IDENTIFICATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de saisir le statut de la structure exploitante..
        /// </summary>
        internal static string REMPLIR_STATUT {
            get {
                return ResourceManager.GetString("REMPLIR_STATUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Répertoire de Installation non valide.
        /// </summary>
        internal static string REP_DEFAULT_EPOP_KO {
            get {
                return ResourceManager.GetString("REP_DEFAULT_EPOP_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Répertoire ePOP non valide.
        /// </summary>
        internal static string REP_EPOP_KO {
            get {
                return ResourceManager.GetString("REP_EPOP_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de sélectionner un emplacement pour le répertoire de sauvegarde des signatures des archives..
        /// </summary>
        internal static string REP_SAUVEGARDE_AGRAF {
            get {
                return ResourceManager.GetString("REP_SAUVEGARDE_AGRAF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci de sélectionner un emplacement pour le répertoire de sauvegarde dédié à ePOP..
        /// </summary>
        internal static string REP_SAUVEGARDE_GENRSA {
            get {
                return ResourceManager.GetString("REP_SAUVEGARDE_GENRSA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;exportation s&apos;est mal passée..
        /// </summary>
        internal static string TRAITEMENT_KO {
            get {
                return ResourceManager.GetString("TRAITEMENT_KO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;exportation s&apos;est bien passée.
        /// </summary>
        internal static string TRAITEMENT_OK {
            get {
                return ResourceManager.GetString("TRAITEMENT_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cette version d&apos;ePOP n&apos;est pas conforme à celle attendue..
        /// </summary>
        internal static string VERSION_INCORRECT {
            get {
                return ResourceManager.GetString("VERSION_INCORRECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier DAN&apos;.xml&apos; généré avec succès !.
        /// </summary>
        internal static string XML_DAN_OK {
            get {
                return ResourceManager.GetString("XML_DAN_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier DPA&apos;.xml&apos; généré avec succès !.
        /// </summary>
        internal static string XML_DPA_OK {
            get {
                return ResourceManager.GetString("XML_DPA_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier &apos;IDM.xml&apos; généré avec succès !.
        /// </summary>
        internal static string XML_IDM_OK {
            get {
                return ResourceManager.GetString("XML_IDM_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier &apos;RCP.xml&apos; généré avec succès !.
        /// </summary>
        internal static string XML_RCP_OK {
            get {
                return ResourceManager.GetString("XML_RCP_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à . Souhaitez-vous continuer ?.
        /// </summary>
        internal static string ERREUR_CO_CONTINUER {
            get {
                return ResourceManager.GetString("ERREUR_CO_CONTINUER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La plateforme ePOP a répondu par une erreur : les résultats de valorisation ne sont pas disponibles..
        /// </summary>
        internal static string ERREUR_CO_ERREUR_EPOP_RETURN {
            get {
                return ResourceManager.GetString("ERREUR_CO_ERREUR_EPOP_RETURN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La plateforme ePOP a répondu avec le code .
        /// </summary>
        internal static string ERREUR_CO_ERROR_CODE_RES {
            get {
                return ResourceManager.GetString("ERREUR_CO_ERROR_CODE_RES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La connexion à la plateforme ePOP a échoué avec le statut .
        /// </summary>
        internal static string ERREUR_CO_ERROR_CONNEXION_CODE_RES {
            get {
                return ResourceManager.GetString("ERREUR_CO_ERROR_CONNEXION_CODE_RES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La plateforme ePOP est indisponible..
        /// </summary>
        internal static string ERREUR_CO_SERV_INDISPO {
            get {
                return ResourceManager.GetString("ERREUR_CO_SERV_INDISPO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur lors de l&apos;enregistrement de la table .
        /// </summary>
        internal static string MESS_ERR_ENREGISTRER_TABLE {
            get {
                return ResourceManager.GetString("MESS_ERR_ENREGISTRER_TABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Attention.
        /// </summary>
        internal static string TITLE_MSG_BOX_ATTENTION {
            get {
                return ResourceManager.GetString("TITLE_MSG_BOX_ATTENTION", resourceCulture);
            }
        }
    }
}
