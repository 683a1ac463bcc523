/*
 * Supplies the fixed names of numeric user-defined variables available to item scripts: five item
 * fields and five entry-line fields.
 */
using System.Collections.Generic;
using Fenvovia.Libs.Base;


namespace ZaldeMex.Libs.Base.Helpers
{
	public class ecScriptHelper
	{
        [System.Diagnostics.DebuggerNonUserCode()]
        public static List<string> GetItemScriptVariables()
        {
            // A new list is built on each call, so a caller can change it without affecting later
            // calls.
            List<string> colVariables = new List<string>() 
                                    {
                                    "Item_UserDefNum01",
                                    "Item_UserDefNum02",
                                    "Item_UserDefNum03",
                                    "Item_UserDefNum04",
                                    "Item_UserDefNum05",
                                    "EntryLine_UserDefNum01",
                                    "EntryLine_UserDefNum02",
                                    "EntryLine_UserDefNum03",
                                    "EntryLine_UserDefNum04",
                                    "EntryLine_UserDefNum05",
                            };
            return colVariables;

        }
	}
}
