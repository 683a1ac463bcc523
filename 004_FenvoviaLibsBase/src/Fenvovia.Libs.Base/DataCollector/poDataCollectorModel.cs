/*
 * Describes the filters a data collector offers and turns relative period codes into date ranges.
 * A filter item is either built with defaults or filled from a schema field given as a
 * semicolon-separated schema, table and field string, and a callback can adjust it afterwards. The
 * model keeps items in insertion order and stamps each with the collector table when it is added.
 * GetFilterName later uses that table to build the identifier shared by front end and back end.
 * GetDateRangeValues works from the session work date and does not depend on any model instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.DataCollector
{
    /// <summary>
    /// One filter of a collector. Only code inside the library can set CollectorTable, and AddItem
    /// does so. Name starts as a fresh GUID, so every item has a distinct name until a caller
    /// overwrites it.
    /// </summary>
    [Serializable]
    public class poDataCollectorFilterModelItem
    {
        /// <summary> Nombre del collector </summary>
        public string                               CollectorTable { get; internal set; }

        /// <summary> Nombre del filtro </summary>
        public string                               Name { get; set; }

        /// <summary> Tipo del campo </summary>
        public poFilterFieldKindEnum                FieldKind { get; set; }

        /// <summary> Nombre de la tabla </summary>
        public string                               TableName { get; set; }

        /// <summary> Nombre del campo en la tabla </summary>
        public string                               FieldName { get; set; }

        /// <summary> Tipo del campo en la DB </summary>
        public poSchemaDbFieldType                  FieldType { get; set; }

        /// <summary> Tipo de control </summary>
        public poDbTableInfoControlType             ControlType { get; set; }

        /// <summary> Caption del campo </summary>
        public string                               Caption { get; set; }

        /// <summary> Provider del control de lookup </summary>
        public string                               ProviderName { get; set; }

        /// <summary> GroupCaption </summary>
        public string                               GroupCaption { get; set; }

        /// <summary> Ancho del campo </summary>
        public int                                  Width { get; set; }

        /// <summary> Flags del campo </summary>
        public Dictionary<Enum, object>             Flags { get; set; }

        /// <summary> Crea el item compuesto </summary>
        public poDataCollectorFilterModelItem()
        {
            // The defaults give a plain text field filter that breaks to a new line, with default
            // behaviour and no requirement. The fallback path of the field constructor repeats
            // these same values.
            ControlType = poDbTableInfoControlType.EditText; 
            Name        = Guid.NewGuid().ToString();
            Flags       = new Dictionary<Enum, object>();
            Break       = true;
            FieldKind   = poFilterFieldKindEnum.Field;
            Behavior    = poFilterItemBehavior.Default;
            Required    = poFilterItemRequiredKind.None;
        }

        /// <summary> Indica si se va de línea después del filtro </summary>
        public bool                                 Break { get; set; }
        
        /// <summary> La conducta del filtro </summary>
        public poFilterItemBehavior                 Behavior    { get; set; }
        
        /// <summary> Si el filtro es requerido por el dc y de qué forma </summary>
        public poFilterItemRequiredKind             Required { get; set; }

        /// <summary> Crea el item compuesto </summary>
        public poDataCollectorFilterModelItem(IpoAppContext appContext, string tableFieldName)
        {
            var itemCreated = false;
            
            // tableFieldName must not be null, because Split is called on it directly. For
            // example, "Sales;Orders;Date" yields the parts Sales, Orders and Date.
            var tableParams = tableFieldName.Split(';').ToList();

            // Find returns null only when no part is empty, because a found empty part is the
            // non-null empty string. So "Sales;;Date", "Sales;Orders" or four parts all skip the
            // lookup and take the defaults.
            if (tableParams.Count == 3 && tableParams.Find(p => string.IsNullOrEmpty(p)) == null)
            {
                var dbSchemaName    = tableParams[0];
                var dbTableName     = tableParams[1];
                var dbFieldName     = tableParams[2];

                // An unknown schema or table gives null here, and an unknown field gives null
                // below. Either way itemCreated stays false and the defaults apply.
                var tableInfo       = poSchemaManager.Instance.Get<poSchemaDbTableInfoAttribute, poDbTableInfo>(dbSchemaName, dbTableName, appContext);

                if (tableInfo != null)
                {
                    var fieldInfo   = tableInfo.GetField(dbFieldName);

                    if (fieldInfo != null)
                    {
                        // Table, field and display properties come from the schema field.
                        // FieldKind, Name, Break and Behavior take the same values as the
                        // defaults, and Required is not assigned on this path.
                        itemCreated         = true;

                        TableName           = dbTableName;
                        FieldName           = dbFieldName;
                        Caption             = fieldInfo.Caption;
                        FieldKind           = poFilterFieldKindEnum.Field;
                        FieldType           = fieldInfo.FieldType;
                        ControlType         = fieldInfo.ControlType;
                        ProviderName        = fieldInfo.ProviderName;
                        Width               = fieldInfo.Width;
                        Flags               = fieldInfo.Flags;

                        // VarChar fields also store their declared size in Flags under the
                        // VarCharSize key.
                        if (fieldInfo.FieldType == poSchemaDbFieldType.VarChar)
                        {
                            Flags.Add(poFilterItemFlags.VarCharSize, fieldInfo.Size);
                        }

                        // Name is regenerated here, so each item built from the same string still
                        // gets its own GUID.
                        Name                = Guid.NewGuid().ToString();
                        Break               = true;
                        Behavior            = poFilterItemBehavior.Default;
                    }
                }
            }

            // Fallback for a malformed string or a field missing from the schema. The item gets
            // the same defaults as the parameterless constructor, and TableName, FieldName and
            // Caption stay null.
            if (!itemCreated)
            {
                ControlType = poDbTableInfoControlType.EditText;
                Name        = Guid.NewGuid().ToString();
                Flags       = new Dictionary<Enum, object>();
                Break       = true;
                FieldKind   = poFilterFieldKindEnum.Field;
                Behavior    = poFilterItemBehavior.Default;
                Required    = poFilterItemRequiredKind.None;
            }                
        }

        /// <summary> Crea el item compuesto </summary>
        public poDataCollectorFilterModelItem(IpoAppContext appContext, string tableFieldName, Action<poDataCollectorFilterModelItem> callBack)
            : this(appContext, tableFieldName)
        {
            // The callback runs after the lookup or fallback has finished, so anything it sets
            // overrides the schema values. A null callback leaves the item as built.
            if (callBack != null)
            {
                callBack(this);
            }
        }

        /// <summary> Nombre del filtro para identificarlo en el frontEnd y backend </summary>
        public string GetFilterName()
        {
            // Behaviors other than Default, User and Custom all get the fixed name "fi", so such
            // filters share one name.
            var filterName = "fi";

            if (Behavior == poFilterItemBehavior.Default || Behavior == poFilterItemBehavior.User)
            {
                // The parts are joined without a separator: collector table Orders, table
                // Customers and field Id give "OrdersCustomersId". Null parts concatenate as
                // empty, so an item never added to a model yields just TableName plus FieldName.
                filterName = CollectorTable + TableName + FieldName;
            }
            else if (Behavior == poFilterItemBehavior.Custom)
            {
                // Custom filters are identified by Name, which is a GUID unless a caller or
                // callback replaced it.
                filterName = Name;
            }

            return filterName;
        }

        /// <summary> Nombre del navegador que se utilizará si el filtro es requerido </summary>
        public string BrowserName { get; set; }

        /// <summary> Campo del navegador que contiene el valor del filtro </summary>
        public string BrowserRetField { get; set; }
    }

    /// <summary>
    /// Ordered list of filter items for one collector; items can only be added, and only through
    /// AddItem.
    /// </summary>
    [Serializable]
    public class poDataCollectorFilterModel
    {
        private List<poDataCollectorFilterModelItem>    _items;

        public poDataCollectorFilterModel()
        {
            _items                                      = new List<poDataCollectorFilterModelItem>();
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<poDataCollectorFilterModelItem> Items
        {
            // The read-only wrapper shows items added later but rejects changes made through it.
            get { return _items.AsReadOnly(); }
        }

        public void AddItem(string collectorTable, poDataCollectorFilterModelItem item)
        {
            // A null item is ignored. The same item added twice appears twice and keeps the
            // collector table of the last call.
            if (item != null)
            {
                item.CollectorTable = collectorTable;

                _items.Add(item);
            }
        }

        /// <summary>
        /// Turns a period code into an inclusive from/to pair around the session work date.
        /// Negative codes select a business period, and non-negative codes are read as
        /// poFilterModelDatePeriod values. Both outputs start as the work date, so any path that
        /// finds nothing leaves them there. Only an unlisted non-negative code returns false.
        /// </summary>
        public static bool GetDateRangeValues(IpoAppContext appContext, int dateRange, out DateTime dateFrom, out DateTime dateTo)
        {
            // Every range is relative to the session work date from the application schema, not
            // the system clock.
            var dateToday   = appContext.SchemaApplication.SessionWorkDate(appContext);
            var currDate    = dateToday;

            var valid       = true;

            dateFrom        = dateToday;
            dateTo          = dateToday;

            int trimester   = 0;
            int semester    = 0;

            if (dateRange < 0)
            {
                // A null list or a missing period still returns true, with both dates on the work
                // date.
                var bp = appContext.SchemaApplication.GetBussinessPeriods();

                if (bp != null)
                {
                    // The code is negated to find the period id: -5 matches the entry whose Item1
                    // is 5, and that entry's Item3 and Item4 become the range.
                    var x = bp.Find(p => p.Item1 == -1 * dateRange);

                    if (x != null)
                    {
                        dateFrom    = x.Item3;
                        dateTo      = x.Item4;
                    }
                }
            }
            else
            {
                // Single-day and rolling cases keep the work date's time of day, while the
                // calendar-period cases build dates at midnight.
                switch ((poFilterModelDatePeriod)dateRange)
                {
                    case poFilterModelDatePeriod.Today: 
                        dateFrom    = currDate;
                        dateTo      = currDate;
                        break;

                    case poFilterModelDatePeriod.Yesterday:
                        dateFrom    = currDate.AddDays(-1);
                        dateTo      = currDate.AddDays(-1);
                        break;

                    case poFilterModelDatePeriod.Tomorrow:
                        dateFrom    = currDate.AddDays(1);
                        dateTo      = currDate.AddDays(1);
                        break;

                    case poFilterModelDatePeriod.WeekCurr:
                        // Weeks run Monday to Sunday. Sunday has DayOfWeek 0, so it steps back six
                        // days. Any other day adds 1 minus its number to reach Monday; Wednesday
                        // (3), for example, moves back 2 days.
                        if (dateToday.DayOfWeek == DayOfWeek.Sunday)
                        { 
                            currDate= dateToday.AddDays(-6);
                        }
                        else
                        {
                            currDate = dateToday.AddDays(1 - Convert.ToInt16(dateToday.DayOfWeek));
                        }
                        dateFrom    = currDate;
                        dateTo      = currDate.AddDays(6);

                        break;

                    case poFilterModelDatePeriod.WeekPrev:
                        if (dateToday.DayOfWeek == DayOfWeek.Sunday)
                        {
                            currDate= dateToday.AddDays(-6);
                        }
                        else
                        {
                            currDate = dateToday.AddDays(1 - Convert.ToInt16(dateToday.DayOfWeek));
                        }
                        // Once this week's Monday is found, moving it back seven days gives the
                        // previous week; the next-week case moves it forward the same way.
                        currDate    = currDate.AddDays(-7);
                        dateFrom    = currDate;
                        dateTo      = currDate.AddDays(6);

                        break;

                    case poFilterModelDatePeriod.WeekNext:
                        if (dateToday.DayOfWeek == DayOfWeek.Sunday)
                        {
                            currDate = dateToday.AddDays(-6);
                        }
                        else
                        {
                            currDate = dateToday.AddDays(1 - Convert.ToInt16(dateToday.DayOfWeek));
                        }
                        currDate    = currDate.AddDays(7);
                        dateFrom    = currDate;
                        dateTo      = currDate.AddDays(6);

                        break;

                    case poFilterModelDatePeriod.MonthCurr:
                        // The month end comes from DaysInMonth, so a leap-year February ends on
                        // the 29th.
                        currDate    = new DateTime(dateToday.Year, dateToday.Month, 1);
                        dateFrom    = currDate;
                        dateTo      = new DateTime(dateToday.Year, dateToday.Month, DateTime.DaysInMonth(dateToday.Year, dateToday.Month));
                        break;

                    case poFilterModelDatePeriod.MonthPrev:
                        // January wraps to December of the previous year; other months step back
                        // one month within the same year.
                        if (dateToday.Month > 1)
                        {
                            currDate    = new DateTime(dateToday.Year, dateToday.Month - 1, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime (dateToday.Year, dateToday.Month + -1, DateTime.DaysInMonth(dateToday.Year, dateToday.Month - 1));
                        }
                        else
                        {
                            currDate    = new DateTime(dateToday.Year - 1, 12, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year - 1, 12, DateTime.DaysInMonth(dateToday.Year - 1, 12));
                        }
                        break;

                    case poFilterModelDatePeriod.MonthNext:
                        // December wraps to January of the next year.
                        if (dateToday.Month < 12 )
                        {
                            currDate    = new DateTime(dateToday.Year, dateToday.Month + 1, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year, dateToday.Month + 1, DateTime.DaysInMonth(dateToday.Year, dateToday.Month + 1));
                        }
                        else
                        {
                            currDate    = new DateTime(dateToday.Year + 1, 1, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year + 1, 1, DateTime.DaysInMonth(dateToday.Year + 1, 1));
                        }
                        break;

                    case poFilterModelDatePeriod.TrimesterCurr:
                        // The quarter number comes from the month: August gives (8-1)/3+1 = 3,
                        // which starts in month 7. The end month is the start plus two, here
                        // September, and the range ends on its last day, the 30th.
                        trimester   = ((dateToday.Month - 1) / 3) + 1;
                        currDate    = new DateTime(dateToday.Year, ((trimester - 1) * 3) + 1, 1);
                        dateFrom    = currDate;
                        dateTo      = new DateTime(dateToday.Year, currDate.AddMonths(2).Month, DateTime.DaysInMonth(dateToday.Year, currDate.AddMonths(2).Month));
                        break;

                    case poFilterModelDatePeriod.TrimesterPrev:
                        trimester   = ((dateToday.Month - 1) / 3) + 1;

                        // The first quarter wraps to October through December of the previous
                        // year.
                        if (trimester > 1)
                        {
                            trimester--;
                            currDate    = new DateTime(dateToday.Year, ((trimester - 1) * 3) +1, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year, currDate.AddMonths(2).Month, DateTime.DaysInMonth(dateToday.Year, currDate.AddMonths(2).Month));
                        }
                        else
                        {
                            trimester   = 4;
                            currDate    = new DateTime(dateToday.Year - 1, 10, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year - 1, 12, DateTime.DaysInMonth(dateToday.Year - 1, 12));
                        }
                        break;

                    case poFilterModelDatePeriod.TrimesterNext:
                        trimester   = ((dateToday.Month - 1) / 3) + 1;

                        // The fourth quarter wraps to January through March of the next year.
                        if (trimester < 4)
                        {
                            trimester++;
                            currDate    = new DateTime(dateToday.Year, ((trimester - 1) * 3) + 1, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year, currDate.AddMonths(2).Month, DateTime.DaysInMonth(dateToday.Year, currDate.AddMonths(2).Month));
                        }
                        else
                        {
                            trimester   = 1;
                            currDate    = new DateTime(dateToday.Year + 1, 1, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year + 1, 3, DateTime.DaysInMonth(dateToday.Year + 1, 3));
                        }
                        break;

                    case poFilterModelDatePeriod.SemesterCurr:
                        // Months 1 to 6 are the first half-year and 7 to 12 the second. The start
                        // month is (semester-1)*6+1, and adding five months gives January to June
                        // or July to December.
                        if (dateToday.Month <= 6)
                        {
                            semester    = 1;
                        }
                        else
                        {
                            semester    = 2;
                        }
                        currDate    = new DateTime(dateToday.Year, ((semester - 1) * 6) + 1, 1);
                        dateFrom    = currDate;
                        dateTo      = new DateTime(dateToday.Year, currDate.AddMonths(5).Month, DateTime.DaysInMonth(dateToday.Year, currDate.AddMonths(5).Month));
                        break;

                    case poFilterModelDatePeriod.SemesterPrev:
                        if (dateToday.Month <= 6)
                        {
                            semester    = 1;
                        }
                        else
                        {
                            semester    = 2;
                        }

                        // The first half-year wraps to July through December of the previous year.
                        if (semester > 1)
                        {
                            semester--;

                            currDate    = new DateTime(dateToday.Year, ((semester - 1) * 6) + 1, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year, currDate.AddMonths(5).Month, DateTime.DaysInMonth(dateToday.Year, currDate.AddMonths(5).Month));
                        }
                        else
                        {
                            semester    = 2;

                            currDate    = new DateTime(dateToday.Year - 1, 7, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year - 1, 12, DateTime.DaysInMonth(dateToday.Year - 1, 12));
                        }
                        break;

                    case poFilterModelDatePeriod.SemesterNext:
                        if (dateToday.Month <= 6)
                        {
                            semester    = 1;
                        }
                        else
                        {
                            semester    = 2;
                        }

                        // The first half-year moves to July to December of this year, and the
                        // second to January to June of the next year.
                        if (semester == 1)
                        {
                            currDate    = new DateTime(dateToday.Year, 7, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year, 12, DateTime.DaysInMonth(dateToday.Year, 12));
                        }
                        else
                        {
                            currDate    = new DateTime(dateToday.Year + 1, 1, 1);
                            dateFrom    = currDate;
                            dateTo      = new DateTime(dateToday.Year + 1, 6, DateTime.DaysInMonth(dateToday.Year + 1, 6));
                        }
                        break;

                    case poFilterModelDatePeriod.YearCurr:
                        // Calendar years run from January 1 to December 31 of the current,
                        // previous or next year.
                        dateFrom        = new DateTime(dateToday.Year, 1, 1);
                        dateTo          = new DateTime(dateToday.Year, 12, DateTime.DaysInMonth(dateToday.Year, 12));
                        break;

                    case poFilterModelDatePeriod.YearPrev:
                        dateFrom        = new DateTime(dateToday.Year - 1, 1, 1);
                        dateTo          = new DateTime(dateToday.Year - 1, 12, DateTime.DaysInMonth(dateToday.Year - 1, 12));
                        break;

                    case poFilterModelDatePeriod.YearNext:
                        dateFrom        = new DateTime(dateToday.Year + 1, 1, 1);
                        dateTo          = new DateTime(dateToday.Year + 1, 12, DateTime.DaysInMonth(dateToday.Year + 1, 12));
                        break;

                    case poFilterModelDatePeriod.Today1MonthForward:
                        // Rolling windows start or end on the work date itself. AddMonths clamps
                        // to the last valid day, so a work date of January 31 plus one month ends
                        // on the last day of February.
                        dateFrom        = currDate;
                        dateTo          = currDate.AddMonths(1);
                        break;

                    case poFilterModelDatePeriod.Today3MonthForward:
                        dateFrom        = currDate;
                        dateTo          = currDate.AddMonths(3);
                        break;

                    case poFilterModelDatePeriod.Today6MonthForward:
                        dateFrom        = currDate;
                        dateTo          = currDate.AddMonths(6);
                        break;

                    case poFilterModelDatePeriod.Today12MonthForward:
                        dateFrom        = currDate;
                        dateTo          = currDate.AddMonths(12);
                        break;

                    case poFilterModelDatePeriod.Today1MonthBack:
                        // Backward windows mirror the forward ones, with the work date as the end.
                        dateFrom        = currDate.AddMonths(-1);
                        dateTo          = currDate;
                        break;

                    case poFilterModelDatePeriod.Today3MonthBack:
                        dateFrom        = currDate.AddMonths(-3);
                        dateTo          = currDate;
                        break;

                    case poFilterModelDatePeriod.Today6MonthBack:
                        dateFrom        = currDate.AddMonths(-6);
                        dateTo          = currDate;
                        break;

                    case poFilterModelDatePeriod.Today12MonthBack:
                        dateFrom        = currDate.AddMonths(-12);
                        dateTo          = currDate;
                        break;

                    default:
                        // Unlisted codes return false with both dates left on the work date.
                        valid           = false;
                        break;
                }
            }

            return valid;
        }
    } 
}
