/*
 * Creates IpoForm instances from a domain and name pair, a Type or a type parameter, each with
 * poFormArgs, and offers a parallel set of methods for visual viewer forms. The GetFormType
 * methods return the Type without creating a form.
 */
using System;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", "Fenvovia.Libs.UI", "Fenvovia.Libs.UI.Helpers.poFormsFactory")]
    public interface IpoFormsFactory
    {
        IpoForm Create(string domain, string name, poFormArgs args);
        IpoForm Create(Type t, poFormArgs args);
        IpoForm Create<T>(poFormArgs args);
        Type GetFormType(string domain, string name);


        IpoForm VisualViewerCreate(string domain, string name, poFormArgs args);
        IpoForm VisualViewerCreate(Type t, poFormArgs args);
        IpoForm VisualViewerCreate<T>(poFormArgs args);
        Type VisualViewerGetFormType(string domain, string name);



    }
}
