/*
 * A serializable string list, created empty or copied from a given list.
 */
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Script {
	[System.Serializable]
	public class scListString : List<string> {

		public scListString() : base() {
		}

		public scListString(List<string> list) : base(list) {
		}
	}
}
