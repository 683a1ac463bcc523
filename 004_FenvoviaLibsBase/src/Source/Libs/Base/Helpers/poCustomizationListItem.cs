/*
 * Holds the seven strings that identify one stored customization; GetList fills one per record,
 * copying tuple items one to seven in order.
 */
namespace Fenvovia.Libs.Base.Helpers {
	public class poCustomizationListItem {
		public string ObjectKey {
			get;
			set;
		}
		public string UserID {
			get;
			set;
		}
		public string GroupID {
			get;
			set;
		}
		/// <summary>
		/// Key3 to Key5 match the key3 to key5 arguments that Exists checks.
		/// </summary>
		public string Key3 {
			get;
			set;
		}
		public string Key4 {
			get;
			set;
		}
		public string Key5 {
			get;
			set;
		}
		public string Name {
			get;
			set;
		}
	}
}
