/*
 * Creates visual viewers by domain and name, by Type or by type parameter; its client attribute
 * gives a UI helper type as a string.
 */
using System;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", "Fenvovia.Libs.UI", "Fenvovia.Libs.UI.Helpers.poVisualViewersFactory")]
    public interface IpoVisualViewersFactory
    {
        IpoVisualViewer Create(string domain, string name);
        IpoVisualViewer Create(Type t);
        IpoVisualViewer Create<T>();
    }
}
