/*
 * Event data naming one location by string ID, null until set.
 */
namespace PelbeRo.Common.CustomEventArgs
{
    public class ShowLocationEventArgs : System.EventArgs
    {
        public string LocationID
        {
            get;
            set;
        }
    }
}
