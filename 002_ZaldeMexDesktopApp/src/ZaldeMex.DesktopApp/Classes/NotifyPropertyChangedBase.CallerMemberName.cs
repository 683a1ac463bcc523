using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ZaldeMex.DesktopApp.Classes
{
    public abstract partial class NotifyPropertyChangedBase
    {
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            var oldValue = field;
            field = value;
            OnPropertyChanged(propertyName, oldValue, value);
            return true;
        }
    }
}
