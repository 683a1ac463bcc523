// Part of the application-server stand-in (see Server.cs): named arrays (arrays), the menu (acMenuItems), table schemas
// (from the attributes of the EvriVex model classes), the generic table methods acAdmin_* (one file a table) and the
// users' notifications (acNotifications).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using EvriVex.ModelObjects.TableScehma;
using Fenvovia.Libs.Base.Schema;
using Newtonsoft.Json.Linq;
using Reeb.SqlOM;

namespace AppServer
{
    public partial class Server
    {
        public class NamedArray
        {
            public string Domain { get; set; }
            public string Name { get; set; }
            public Dictionary<string, object> Value { get; set; }
        }

        #region arrays and menu

        // an array by domain and name, as it was posted: {"<name>": [rows]}
        private object ArrayGet(Dictionary<string, object> args)
        {
            Session(args);
            string name = Arg(args, "name");
            var array = store.Rows<NamedArray>("arrays").FirstOrDefault(a => a.Domain == Arg(args, "domain") && a.Name == name);
            return array != null ? array.Value : Table(name, new object[0]);
        }

        private object ArrayPost(Dictionary<string, object> args)
        {
            Session(args);
            string name = Arg(args, "name");
            var value = JSON.FromJSON<JToken>(Arg(args, "extras") ?? "null");
            var array = new NamedArray()
            {
                Domain = Arg(args, "domain"),
                Name = name,
                Value = value is JObject ? value.ToObject<Dictionary<string, object>>() : new Dictionary<string, object>() { { name, value } }
            };
            Change<NamedArray>("arrays", rows =>
            {
                rows.RemoveAll(a => a.Domain == array.Domain && a.Name == array.Name);
                rows.Add(array);
            });
            return array.Value;
        }

        private object GetMenuItems(Dictionary<string, object> args)
        {
            Session(args);
            return Table("acMenuItems", store.Rows<acMenuItems>("acMenuItems").Where(m => m.acVisible != 0).OrderBy(m => m.acOrder));
        }

        #endregion

        #region schema and tables

        /// <summary>The model class of a table: the EvriVex model object with its [poSchemaDbTable]</summary>
        private static Type ModelType(string domain, string table)
        {
            return typeof(acParams).Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes(typeof(poSchemaDbTableAttribute), false)
                .Cast<poSchemaDbTableAttribute>().Any(a => a.Domain == domain && a.Name == table));
        }

        private object GetTableSchema(Dictionary<string, object> args)
        {
            Session(args);
            Type type = ModelType(Arg(args, "domain"), Arg(args, "tablename"));
            if (type == null)
            {
                throw new AppServerException("904 Unknown table " + Arg(args, "tablename"));
            }
            var table = (poSchemaDbTableAttribute)type.GetCustomAttributes(typeof(poSchemaDbTableAttribute), false)[0];
            // the attributes' properties are named as the schema's
            var fields = type.GetProperties().SelectMany(p => p.GetCustomAttributes(typeof(poSchemaDbTableFieldAttribute), true))
                .Select(a => JSON.FromJSON<Field>(JSON.ToJSON(a))).ToList();
            fields.ForEach(f => f.IsDbField = f.Kind == EvriVex.ModelObjects.TableScehma.poSchemaDbFieldKind.Physical);
            return new Table()
            {
                Name = table.Name,
                Domain = table.Domain,
                ShortName = table.ShortName,
                Fields = fields,
                Indexes = type.GetCustomAttributes(typeof(poSchemaDbTableIndexAttribute), false).Select(a => JSON.FromJSON<Index>(JSON.ToJSON(a))).ToList(),
                ForeignKeys = type.GetCustomAttributes(typeof(poSchemaDbTableFKeyAttribute), false).Select(a => JSON.FromJSON<ForeignKey>(JSON.ToJSON(a))).ToList(),
                PKeyFields = fields.Select(f => f.Name).FirstOrDefault()
            };
        }

        // the key of a table's rows: the first field of its model class, else acID
        private static string KeyOf(string domain, string table)
        {
            Type type = ModelType(domain, table);
            var field = type == null ? null : type.GetProperties().SelectMany(p => p.GetCustomAttributes(typeof(poSchemaDbTableFieldAttribute), true)).Cast<poSchemaDbTableFieldAttribute>().FirstOrDefault();
            return field != null ? field.Name : "acID";
        }

        private object AdminSelect(Dictionary<string, object> args)
        {
            CurrentUser(args);
            string table = Arg(args, "tablename");
            IEnumerable<Dictionary<string, object>> rows = store.Rows<Dictionary<string, object>>(table);
            foreach (var filter in JSON.FromJSON<List<Dictionary<string, object>>>(Arg(args, "filterparams") ?? "[]") ?? new List<Dictionary<string, object>>())
            {
                string name = Arg(filter, "FieldName");
                var compare = (CompareOperator)Convert.ToInt32(LongArg(filter, "SqlOmFieldOperator") ?? 0);
                rows = rows.Where(r => Matches(r.ContainsKey(name) ? r[name] : null, compare, Arg(filter, "FieldValue"))).ToList();
            }
            IOrderedEnumerable<Dictionary<string, object>> ordered = null;
            foreach (var order in (JSON.FromJSON<List<GridOrderDescription>>(Arg(args, "orderfields") ?? "[]") ?? new List<GridOrderDescription>()).OrderBy(o => o.Position))
            {
                Func<Dictionary<string, object>, string> key = r => r.ContainsKey(order.FieldName) ? Convert.ToString(r[order.FieldName], CultureInfo.InvariantCulture) : null;
                ordered = ordered == null ? (order.IsAscending ? rows.OrderBy(key) : rows.OrderByDescending(key))
                    : (order.IsAscending ? ordered.ThenBy(key) : ordered.ThenByDescending(key));
            }
            var list = (ordered ?? rows).ToList();
            int size = (int)(LongArg(args, "pagesize") ?? 10);
            int page = (int)(LongArg(args, "pageindex") ?? 1);
            var answer = Table(table, list.Skip((page - 1) * size).Take(size));
            answer["Meta"] = new[] { new Dictionary<string, object>() { { "Total", list.Count } } };
            return answer;
        }

        private static bool Matches(object value, CompareOperator compare, string expected)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            expected = expected ?? "";
            decimal x, y;
            int order = decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out x) && decimal.TryParse(expected, NumberStyles.Any, CultureInfo.InvariantCulture, out y)
                ? x.CompareTo(y) : string.Compare(text, expected, StringComparison.OrdinalIgnoreCase);
            bool contains = text.IndexOf(expected.Trim('%'), StringComparison.OrdinalIgnoreCase) >= 0;
            switch (compare)
            {
                case CompareOperator.NotEqual: return order != 0;
                case CompareOperator.Greater: return order > 0;
                case CompareOperator.Less: return order < 0;
                case CompareOperator.GreaterOrEqual: return order >= 0;
                case CompareOperator.LessOrEqual: return order <= 0;
                case CompareOperator.Like:
                case CompareOperator.CaseInsensitiveLike: return contains;
                case CompareOperator.CaseInsensitiveNotLike: return !contains;
                default: return order == 0;
            }
        }

        private object AdminInsert(Dictionary<string, object> args)
        {
            CurrentUser(args);
            string key = KeyOf(Arg(args, "domain"), Arg(args, "tablename"));
            var row = JSON.FromJSON<Dictionary<string, object>>(Arg(args, "fields") ?? "{}");
            if (string.IsNullOrEmpty(Arg(row, key)))
            {
                row[key] = NewID();
            }
            Change<Dictionary<string, object>>(Arg(args, "tablename"), rows => rows.Add(row));
            return Arg(row, key);
        }

        private object AdminUpdate(Dictionary<string, object> args)
        {
            CurrentUser(args);
            var fields = JSON.FromJSON<Dictionary<string, object>>(Arg(args, "fields") ?? "{}");
            int count = 0;
            Change<Dictionary<string, object>>(Arg(args, "tablename"), rows =>
            {
                foreach (var row in rows.Where(r => Arg(r, Arg(args, "wherecolumnname")) == Arg(args, "wherecolumnvalue")))
                {
                    fields.ToList().ForEach(f => row[f.Key] = f.Value);
                    count++;
                }
            });
            return count;
        }

        private object AdminDelete(Dictionary<string, object> args)
        {
            CurrentUser(args);
            int count = 0;
            Change<Dictionary<string, object>>(Arg(args, "tablename"), rows => count = rows.RemoveAll(r => Arg(r, Arg(args, "wherecolumnname")) == Arg(args, "wherecolumnvalue")));
            return count;
        }

        #endregion

        #region notifications

        /// <summary>The user's notifications that are not deleted (only the sticky ones where sticky is true)</summary>
        private List<acNotifications> Notifications(Dictionary<string, object> args, bool sticky)
        {
            string user = CurrentUser(args, true).poUserID;
            return store.Rows<acNotifications>("acNotifications")
                .Where(n => n.acUserID == user && n.acDeleted != 1 && (!sticky || n.acSticky == 1)).OrderByDescending(n => n.acDate).ToList();
        }

        // read by the program as a plain list of notifications
        private object GetCounters(Dictionary<string, object> args)
        {
            return Notifications(args, false);
        }

        // acParams: the JSON text of the notification's Category, Title and Url; for the signed-in user unless acUserID says
        private object InsertNotification(Dictionary<string, object> args)
        {
            var notification = new acNotifications()
            {
                acID = NewID(),
                acTypeID = Arg(args, "acTypeID"),
                acParams = Arg(args, "acParams"),
                acDate = DateTime.Now,
                acRead = 0,
                acSticky = (short)(LongArg(args, "acSticky") ?? 0),
                acDeleted = 0,
                acDisplayed = 0,
                acUserID = Arg(args, "acUserID") ?? CurrentUser(args, true).poUserID
            };
            Change<acNotifications>("acNotifications", rows => rows.Add(notification));
            return Table("acNotifications", new[] { notification });
        }

        // a sticky notification stays unread unless forced
        private object MarkReadNotificationItem(Dictionary<string, object> args)
        {
            return ChangeNotification(args, n =>
            {
                n.acDisplayed = 1;
                n.acRead = n.acSticky == 1 && !Convert.ToBoolean(Arg(args, "force") ?? "false") ? n.acRead : (short)1;
            });
        }

        private object DeleteNotificationItem(Dictionary<string, object> args)
        {
            return ChangeNotification(args, n => n.acDeleted = 1);
        }

        private acNotifications ChangeNotification(Dictionary<string, object> args, Action<acNotifications> change)
        {
            string user = CurrentUser(args, true).poUserID;
            acNotifications notification = null;
            Change<acNotifications>("acNotifications", rows =>
            {
                notification = rows.FirstOrDefault(n => n.acID == Arg(args, "ID") && n.acUserID == user);
                if (notification == null)
                {
                    throw new AppServerException("904 Unknown notification " + Arg(args, "ID"));
                }
                change(notification);
            });
            return notification;
        }

        #endregion
    }
}
