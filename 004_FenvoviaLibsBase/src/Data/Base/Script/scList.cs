/*
 * A serializable object list, created empty or copied from a given list.
 */
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Script {
	[System.Serializable]
	public class scList : List<object> {

		public scList() : base() {
		}

		public scList(List<object> list) : base(list) {
		}
	}
}
