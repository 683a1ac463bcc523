/*
 * Contract for a form that is also an IpoObject and is disposable: it is shown modeless or modal,
 * and exposes its args, a dirty flag and properties read or written by name.
 */
using System;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoForm : IpoObject, IDisposable
    {
        void Show();

        bool ShowDialog();
        bool ShowDialog(IpoForm owner);

        poFormArgs Args { get; }

        bool IsDirty { get;}

        object GetProperty(string name);
        void SetProperty(string name, object value);
        T GetProperty<T>(string name);
        void SetProperty<T>(string name, T value);
}
}
