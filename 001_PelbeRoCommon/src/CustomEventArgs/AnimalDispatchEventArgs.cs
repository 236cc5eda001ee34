/*
 * Carries dispatch details as event data: a location ID, above- and below-weight flags, an
 * abattoir flag and a list of tags.
 */
using System.Collections;

namespace PelbeRo.Common.CustomEventArgs
{
    public class AnimalDispatchEventArgs : System.EventArgs
    {
        /// <summary>
        /// Defaults to an internal dispatch with every flag false and an empty, non-null HRTags
        /// list, so handlers can add to it without a null check.
        /// </summary>
        public AnimalDispatchEventArgs()
        {
            IsInternalDispatch = true;

            AboveWeight = false;
            BelowWeight = false;

            IsAbattoir = false;

            HRTags = new ArrayList();
        }

        public bool IsInternalDispatch
        {
            get;
            set;
        }

        public string LocationID
        {
            get;
            set;
        }

        public bool AboveWeight
        {
            get;
            set;
        }

        public bool BelowWeight
        {
            get;
            set;
        }

        public bool IsAbattoir
        {
            get;
            set;
        }

        /// <summary>
        /// ArrayList is untyped, so readers must cast each element.
        /// </summary>
        public ArrayList HRTags
        {
            get;
            set;
        }
    }
}
