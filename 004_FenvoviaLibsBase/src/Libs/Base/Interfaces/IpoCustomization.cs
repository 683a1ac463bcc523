using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(Customization.CustomizationClient))]
    [poServiceObjectServer("Fenvovia", typeof(Customization.CustomizationServiceObject))]
    public interface IpoCustomization
    {
        /// <summary>
        /// Devolve a class customizada pelo cliente definida na classe T
        /// </summary>
        T GetService<T>() where T : poCustomizationService;
        /// <summary>
        /// Limpa da memoria diversas class no cache
        /// </summary>
        void ClearAll();
        void Preload(string id);
    }
}
