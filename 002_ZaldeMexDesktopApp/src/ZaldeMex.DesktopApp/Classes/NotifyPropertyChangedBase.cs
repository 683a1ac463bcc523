/*
 * Gives view-model classes change notification: SetField stores a value into a backing field and,
 * only when it differs, takes the property name from a lambda and raises PropertyChanged with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace ZaldeMex.DesktopApp.Classes
{
    public abstract partial class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads the name from a lambda such as () =&gt; Script, whose body must be a member
        /// access, so callers avoid hard-coded name strings; any other body shape throws.
        /// </summary>
        protected virtual void OnPropertyChanged<T>(Expression<Func<T>>
                selectorExpression, T oldValue, T newValue)
        {
            if (selectorExpression == null)
            {
                throw new ArgumentNullException("selectorExpression");
            }
            var body = selectorExpression.Body as MemberExpression;
            if (body == null)
            {
                throw new ArgumentException("The body must be a member expression");
            }
            OnPropertyChanged(body.Member.Name, oldValue, newValue);
        }

        protected virtual void OnPropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            // Copying the handler to a local first means a subscriber that detaches between the
            // null check and the call cannot cause a null reference.
            var eh = PropertyChanged;
            var sender = new PropertyChangedSender<T> { Sender = this, OldValue = oldValue, NewValue = newValue };
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }

        }

        protected bool SetField<T>(ref T field, T value, Expression<Func<T>>
                    selectorExpression)
        {
            // Values equal by the type's default comparer leave the field untouched and raise no
            // event; the return value tells the caller whether anything changed.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            var oldValue = field;
            var newValue = value;
            field = value;
            OnPropertyChanged(selectorExpression, oldValue, newValue);
            return true;
        }
    }


    public class PropertyChangedSender<T>
    {
        public NotifyPropertyChangedBase Sender { get; set; }
        public T OldValue { get; set; }
        public T NewValue { get; set; }
    }
}
