using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.DataCollector;

namespace Fenvovia.Libs.Base.Filters
{
    [Serializable]
    public class poFilterTable 
    {
        /// <summary>
        /// The domain of the table see: db.Domains[
        /// </summary>
        public string Domain { get; set; }
        /// <summary>
        /// The alias of the table see. db.Domains["domain"].Tables[" as
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// the actual table name.
        /// </summary>
        public string TableName { get; set; }
        
    }


        [Serializable]
    public class poFilterClause 
    {
        /// <summary>
        /// The filter items of the currently visible filter fields.
        /// </summary>
        public poClauseType Current { get; set; }
        /// <summary>
        /// The filter items that are available for adding to the current view.
        /// </summary>
        public poClauseType Available { get; set; }
        /// <summary>
        /// Filter items that should not be added due to missing query joins.
        /// </summary>
         public poClauseType InValid { get; set; }

    }


    public class poFilterGroup
    {
        /// <summary>
        /// The name of the group.
        /// </summary>
 
        public string Name { get; set; }
        /// <summary>
        /// The caption of the group. (not in use -> locale string)
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// The filters that should be visible in the view for this group.
        /// </summary>
        public List<poDataCollectorFilterModelItem> FilterItems { get; set; }
 
        public poFilterGroup() :  base()
        {
            FilterItems = new List<poDataCollectorFilterModelItem>();
        }
    }
}
