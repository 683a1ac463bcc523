/*
 * Serializable base holding an entity domain string and five free string slots, Guid01 to Guid05,
 * which poEntityTaskParams and poTaskCallbackParams inherit; no format is checked, so any string
 * or null is stored as given.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
	[Serializable]
	public class poEntityTaskParamBase
	{
		string _EntityDomain;
		string _Guid01;
		string _Guid02;
		string _Guid03;
		string _Guid04;
		string _Guid05;

		public string EntityDomain { get => _EntityDomain; set => _EntityDomain = value; }
		public string Guid01 { get => _Guid01; set => _Guid01 = value; }
		public string Guid02 { get => _Guid02; set => _Guid02 = value; }
		public string Guid03 { get => _Guid03; set => _Guid03 = value; }
		public string Guid04 { get => _Guid04; set => _Guid04 = value; }
		public string Guid05 { get => _Guid05; set => _Guid05 = value; }
	}
}
