/*
 * Base class that raises PropertyChanged with the calling property's name, supplied by
 * CallerMemberName.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SelroLia.Licensing.Common.Utils
{
    public class SimpleNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] string prop = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// Compares with object.Equals, which accepts nulls. The field is written and the event
        /// raised only on a change, and the return value tells whether that happened.
        /// </summary>
        protected bool ChangeAndRaise<T>(ref T val, T newValue, [CallerMemberName] string prop = "")
        {
            if (!Equals(val, newValue))
            {
                val = newValue;
                NotifyPropertyChanged(prop);
                return true;
            }

            return false;
        }
    }
}
