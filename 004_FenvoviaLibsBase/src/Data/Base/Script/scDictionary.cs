/*
 * Serializable string-to-object dictionary; the protected constructor lets binary deserialization
 * rebuild it, and the other copies an existing dictionary's entries.
 */
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Script {
	[System.Serializable]
	public class scDictionary : Dictionary<string, object> {

		public scDictionary() : base() {
		}

		public scDictionary(Dictionary<string, object> dic) : base(dic) {
		}

		protected scDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
	}
}
