/*
 * Event data naming one consultant by string ID, null until set.
 */
namespace PelbeRo.Common.CustomEventArgs
{
    public class ShowConsultantEventArgs : System.EventArgs
    {
        public string ConsultantID
        {
            get;
            set;
        }
    }
}
