using System;

namespace GAlarm
{
    /// <summary>
    /// Singleton filebrowser.
    /// </summary>
    public class Filebrowser
    {
        /// <summary>
        /// Shows a filebrowser.
        /// </summary>
        /// <param name="fDelegate">Delegate.</param>
        /// <param name="fileTypes">File types that should be shown.</param>
        /// <param name="Multiple">Allowing multiselect.</param>
        /// <param name="Preview">Allow preview.</param>
        /// <param name="Dironly">Allow dironly.</param>
        /// <param name="Default">Default path.</param>
        public static void Show(pFilebrowser.Delegate fDelegate, string[] fileTypes, bool Multiple, bool Preview, bool Dironly, string Default)
        {
            if(fb == null)
            {
                fb = new pFilebrowser();
                frmStart.frmM.Pages.Add(fb);
            }

            fb.SetOptions(fDelegate, fileTypes, Multiple, Preview, Dironly, Default);

            fb.Load();
            AControl.Owner.ShowPage(frmStart.frmM.PageID("pFilebrowser"), 0);
            
        }
        /// <summary>
        /// The filebrowser
        /// </summary>
        private static pFilebrowser fb = null;
    }
}
