namespace Fenvovia.Libs.Base.Extensibility
{
	/// <summary>
	/// this class defines the base for simple extensions classes
	/// 
	/// A simple extension instance can be obtained, at runtime, for a logic class using poExtensionsManager.GetList, 
	/// like e.g.:
	/// 
	///   var extensions=poExtensionsManager.Instance.GetList<poExtensionPresenter>(domainKey, domain, null, kind, FormAppContext);
	///   
	/// where "domain" is the type name of the application or logic class that needs to be extended.
	///   
	/// The present API supports the definition of multiple extension instances for a given extension domain,
	/// e.g. for a given class type.  The processing engine will load multiple instances of simple extensions that are
	/// equal for a given domain and a given Kind argument. It is possible to restrict the 
	/// number of active extension instances for a domain through the specification of the "name"
	/// argument. Only simple extensions having the same name are loaded for a given domain and its name. 
	/// The name argument is, therefore, a further discriminator which allows the engine to distinguish which extensions
	/// should be loaded for a certain named instance. 
    /// </summary>
    public class poExtensionBase : IpoExtension
    {

    }
}
