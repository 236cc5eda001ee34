/*
 * Carries a list of tag numbers as event data.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace PelbeRo.Common.CustomEventArgs
{
    public class DispatchEarTagsEventArgs : EventArgs
    {
        
        /// <summary>
        /// Not initialised here, so it stays null until a caller sets it.
        /// </summary>
        public ArrayList HRTagNumbers
        {
            get;
            set;
        }
    }
}
