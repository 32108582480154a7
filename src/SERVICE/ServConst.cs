namespace VisualValoSSR.SERVICE
{
    /// <summary>
    /// Statuts enregistrés dans les paramètres et envoyés à la plateforme ePOP.
    /// </summary>
    public static class ServConst
    {
        public const string daf = "DAF";
        public const string oqn = "OQN";
        /// <summary>
        /// Statut envoyé à la plateforme pour un établissement DAF.
        /// </summary>
        public const string actionhpf = "ACTIONHPF";
    }
}
