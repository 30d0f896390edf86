/* --------------------------------------------------------------- */
/* SELREFENRun.cs --- Invoking SELREFEN.                                     */
/* --------------------------------------------------------------- */
using System;
using System.Windows.Forms;

namespace Pririnex.SELREFEN
{
    /// <summary>
    /// Holds the entry point. The engine gets Application.StartupPath, the executable's folder, so
    /// it uses that folder whatever the working directory is.
    /// </summary>
    public class SELREFENRun
    {/// <summary>
        /// The default constructor
        /// </summary>
        public SELREFENRun()
        {
            
        }// End default contructor
        /// <summary>
        /// Creates a new instance of SELREFEN
        /// </summary>
        [STAThread]
        private static void Main()
        {
            //----------------------------------------------------------
            //Initialize the SELREFEN object - the core
            PrideRex wallpaperSELREFEN = new PrideRex(Application.StartupPath);
            // Main finishes as soon as this call returns.
            wallpaperSELREFEN.RunWallpaperMode();
            wallpaperSELREFEN = null;//Dereference the object.
        }// End Main.
    }
}
