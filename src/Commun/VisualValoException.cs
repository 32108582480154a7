using System;
using VisualValoSSR.Commun;

namespace VisualValoSSR.Commun  
{
    /// <summary>
    /// classe pour l'erreur fatal
    /// </summary>
    public class VisualValoException : Exception
    {
        /// <summary>
        /// constructeur d'erreur fatal
        /// </summary>
        /// <param name="message"></param>
        /// <param name="Context"></param>
        public VisualValoException(string message, string Context)
            : base (message )
        {
            // Logging happens at construction, so creating the exception writes to the fatal log
            // even if it is never thrown.
            LogManager.fatal("message - " + message);
            LogManager.fatal("context  - " + Context);
        }

        /// <summary>
        /// constructeur d'erreur fatal à partir d'une exception
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="Context"></param>
        public VisualValoException(Exception exception, string Context)
            : base(exception.Message, exception)
        {
            LogManager.fatal("message - " + exception.Message);
            LogManager.fatal("context  - " + Context);
        }

    }


    /// <summary>
    /// classe pour les popup d'info
    /// </summary>
    public class VisualValoInfoException : Exception
    {


        /// <summary>
        /// Window title for the pop-up; empty when the one-argument constructor is used.
        /// </summary>
        public string TitreFenetre;

        public VisualValoInfoException(string message)
            : base(message)
        {
            this.TitreFenetre = "";
        }

        public VisualValoInfoException(string message, string titreFenetre)
            : base(message)
        {
            // A null titreFenetre leaves the field null, not empty.
            this.TitreFenetre = titreFenetre;
        }
    }
}
