using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using EvriVex.Libs.Base.DataObjects;
using Reeb.SqlOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ZaldeMex.Libs.Base.Helpers
{
    /// <summary>
    /// Τύπος τμήματος της μάσκας κωδικού
    /// </summary>
    public abstract partial class ecCodeMaskType
    {
        protected internal abstract ecCodeMaskTypeKind Kind { get; }

        public ecCodeMasksBase Host { get; private set; }
        public string Name { get; private set; }
        public string Caption { get; private set; }

        public ecCodeMaskType(ecCodeMasksBase host, string caption, string name)
        {
            Host = host;
            Caption = caption;
            Name = name;
        }
    }

    public class ecCodeMaskTypeConst : ecCodeMaskType
    {
        public ecCodeMaskTypeConst(ecCodeMasksBase host, string caption, string name, string value)
            : base(host, caption, name)
        {

        }

        protected internal override ecCodeMaskTypeKind Kind
        {
            get { return ecCodeMaskTypeKind.Const; }
        }
    }

    public class ecCodeMaskTypeFunc : ecCodeMaskType
    {
        public ecCodeMaskTypeFunc(ecCodeMasksBase host, string caption, string name)
            : base(host, caption, name)
        {

        }

        protected internal override ecCodeMaskTypeKind Kind
        {
            get { return ecCodeMaskTypeKind.Func; }
        }
    }

    public class ecCodeMaskTypeQuery : ecCodeMaskType
    {
        private string keyField;
        private string qryTableName;
        private string qryFieldName;
        private string qryKeyField;
        private Func<IpoAppContext, acDataObject, object> getValue;

        public ecCodeMaskTypeQuery(ecCodeMasksBase host, string caption, string name, string keyField,
            string qryTableName, string qryFieldName, string qryKeyField, Func<IpoAppContext, acDataObject, object> getValue)
            : base(host, caption, name)
        {
            this.keyField = keyField;
            this.qryTableName = qryTableName;
            this.qryFieldName  = qryFieldName;
            this.qryKeyField = qryKeyField;
            this.getValue = getValue;
       }

        public ecCodeMaskTypeQuery(ecCodeMasksBase host, string caption, string name, string keyField,
            string qryTableName, string qryFieldName, string qryKeyField)
            : base(host, caption, name)
        {
            this.keyField = keyField;
            this.qryTableName = qryTableName;
            this.qryFieldName = qryFieldName;
            this.qryKeyField = qryKeyField;
        }

        protected internal override ecCodeMaskTypeKind Kind
        {
            get { return ecCodeMaskTypeKind.Query; }
        }

        internal override string GetPartValue(IpoAppContext appContext, acDataObject dataObject)
        {
            // πάρε την τιμή και βρες το επιθυμητό πεδίο του πίνακα:
            object value = null;

            if (getValue != null)
                value = getValue(appContext, dataObject);
            else
            {
                if (((poDataObject)dataObject).GetValue(keyField) == null)
                    return null;

                value = ((poDataObject)dataObject).GetValue(keyField);
            }

            return Convert.ToString(appContext.Db.ExecuteScalar(
                string.Format("select {0} from {1} where {2}=@dyn12345", qryFieldName, qryTableName, qryKeyField),
                new poDbCommandArgs("@dyn12345", value)));
        }
    }

    /// <summary>
    /// Βασική κλάση για τις μάσκες κωδικών
    /// </summary>
    public partial class ecCodeMasksBase
    {
        // Η βάση δεδομένων:
        protected IpoAppContext AppContext;

        // Οι πίνακες για την κατασκευή του "διαμορφωτή":
        protected List<ecCodeMaskType> Types;
        protected Dictionary<string, DataRowCollection> CodeParts;

        /// <summary>
        /// Κατασκευή και αρχικοποίηση:
        /// </summary>
        public ecCodeMasksBase(IpoAppContext appContext)
        {
            Types = new List<ecCodeMaskType>();
            CodeParts = new Dictionary<string, DataRowCollection>();
            AppContext = appContext;

            Init();
        }

        protected virtual void Init()
        {
            // Τα βασικά τμήματα της μάσκας:
            Types.Add(new ecCodeMaskTypeConst(this, ",", "<,>", ","));
            Types.Add(new ecCodeMaskTypeConst(this, ".", "<.>", "."));
            Types.Add(new ecCodeMaskTypeConst(this, ecResources.sCodePartStatic, "<static>", string.Empty));
            Types.Add(new ecCodeMaskTypeConst(this, ecResources.sCodePartAutoInc, "<autoinc>", string.Empty));
            Types.Add(new ecCodeMaskTypeConst(this, ecResources.sCodePartAlphaNumeric, "<alphanum>", string.Empty));
            Types.Add(new ecCodeMaskTypeConst(this, ecResources.sCodePartNumeric, "<numeric>", string.Empty));
        }

        /// <summary>
        /// Η συνάρτηση επιστρέφει τον αντικειμενικό τύπο για τη διαμόρφωση του κωδικού που καθορίζεται με την παράμετρο "name":
        /// </summary>
        /// <param name="name">Όνομα τύπου για τη διαμόρφωση του κωδικού:</param>
        /// <returns></returns>
        public ecCodeMaskType GetMaskType(string name)
        {
            return Types.Find(p => p.Name == name);
        }

        /// <summary>
        /// Επιστρέφει τη συλλογή των τύπων διαμόρφωσης του κωδικού
        /// </summary>
        /// <returns></returns>
        public List<ecCodeMaskType> GetMaskTypes()
        {
            return Types;
        }

        /// <summary>
        /// Επιστρέφει την αποθηκευμένη μάσκα του ορισμού
        /// </summary>
        /// <param name="maskID">Κωδικός αποθηκευμένης μάσκας</param>
        public ecMaskItem GetMasterMaskCode(string maskID)
        {
            return AppContext.Cache.Get(maskID, (appContext) =>
                {
                    // Διαβάζει και κατασκευάζει τα τμήματα της μάσκας του ορισμού:
                    var selectQuery = new poSelectQuery("ecCodeSetupParts");
                    selectQuery.AddColumns("*");
                    selectQuery.OrderByTerms.Add(new OrderByTerm("ecPartIndex", OrderByDirection.Ascending));
                    selectQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecCdstID"),
                        selectQuery.ParameterValue(maskID), CompareOperator.Equal));

                    DataRow[] rows = AppContext.Db.SqlOmExecuteResultSet(selectQuery).Tables[0].Rows
                        .Cast<DataRow>().ToArray();

                    // Κατασκευάζει την αποθηκευμένη "μάσκα" του ορισμού:
                    // Παίρνω τα στοιχεία για την κατασκευή της μάσκας του ορισμού:
                    MaskPart maskParts = CloneMaskPartTypes(rows);

                    StringBuilder sbBuilder = new StringBuilder();
                    StringBuilder sbNullText = new StringBuilder();

                    foreach (MaskPartType maskPart in maskParts)
                        FormatSetupCode(maskPart, sbBuilder, sbNullText);

                    return new ecMaskItem()
                        {
                            Mask = sbBuilder.ToString(),
                            MaskNullText = sbNullText.ToString(),
                            IsEditable = maskParts.Find(p => CodeEditablePart(p.Type)) != null
                        };
                });
        }

        /// <summary>
        /// Καθαρίζει τις αποθηκευμένες μάσκες από την cache
        /// </summary>
        public void ClearCache()
        {
            AppContext.Cache.Clear<ecMaskItem>();
        }

        /// <summary>
        /// Έλεγχος για την επεξεργασία κωδικού
        /// </summary>
        /// <param name="part">Όνομα τμήματος μάσκας</param>
        /// <returns></returns>
        private bool CodeEditablePart(string part)
        {
            return part == "<alphanum>" || part == "<numeric>";
        }

        /// <summary>
        /// Συλλέγει από τον πίνακα τα στοιχεία για την κατασκευή της μάσκας:
        /// </summary>
        /// <param name="rows">Οι γραμμές του πίνακα με τα τμήματα της μάσκας του ορισμού</param>
        private MaskPart CloneMaskPartTypes(DataRow[] rows)
        {
            MaskPart maskPart = new MaskPart();

            foreach (DataRow dataRow in rows)
            {
                MaskPart mp = maskPart;

                mp.Add(new MaskPartType()
                {
                    Index = System.Convert.ToInt16(dataRow["ecPartIndex"]),
                    Type = System.Convert.ToString(dataRow["ecPartType"]),
                    Length = System.Convert.ToInt16(dataRow["ecPartLength"]),
                    Constant = System.Convert.ToString(dataRow["ecPartConst"])
                });
            }

            return maskPart;
        }

        /// <summary>
        /// Κατασκευή του τμήματος της μάσκας που καθορίζεται με τις παραμέτρους
        /// </summary>
        /// <param name="maskPartType">Το τμήμα της "μάσκας" του ορισμού για την κατασκευή</param>
        /// <param name="sbBuilder">Ο builder με την κατασκευαζόμενη "μάσκα"</param>
        /// <param name="sbNullText">Ο builder με το κατασκευαζόμενο κενό κείμενο της μάσκας</param>
        private void FormatSetupCode(MaskPartType maskPartType, StringBuilder sbBuilder, StringBuilder sbNullText)
        {
            switch (maskPartType.Type)
            {
                case "<alphanum>":
                    sbBuilder.Append(@"\w{" + maskPartType.Length.ToString() + "}");
                    sbNullText.Append(MaskRepeat("_", maskPartType.Length));
                    break;
                case "<numeric>":
                    sbBuilder.Append(@"\p{N}{" + maskPartType.Length.ToString() + "}");
                    sbNullText.Append(MaskRepeat("_", maskPartType.Length));
                    break;
                case "<.>":
                    sbBuilder.Append(@"\.");
                    sbNullText.Append(".");
                    break;
                case "<,>":
                    sbBuilder.Append(@"\,");
                    sbNullText.Append(",");
                    break;
                case "<autoinc>":
                    sbBuilder.Append(@"\?{" + maskPartType.Length.ToString() + "}");
                    sbNullText.Append(MaskRepeat("?", maskPartType.Length));
                    break;
                case "<static>":
                    sbBuilder.Append(maskPartType.Constant.Trim());
                    sbNullText.Append(maskPartType.Constant.Trim());
                    break;
                default:
                    sbBuilder.Append(@"\*{" + maskPartType.Length.ToString() + "}");
                    sbNullText.Append(MaskRepeat("*", maskPartType.Length));
                    break;
            }
        }

        private string MaskRepeat(string text, short length)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < length; i++)
                sb.Append(text);

            return sb.ToString();
        }

        /// <summary>
        /// Καθολική συνάρτηση που επιστρέφει την τιμή του τμήματος που καθορίζεται με το όνομα:
        /// </summary>
        /// <param name="part">Όνομα του τμήματος της επιθυμητής μάσκας (Π.Χ. <Static></param>
        /// <param name="tableName">Ο πίνακας στον οποίο αφορά.</param>
        /// <param name="fieldName">Το πεδίο του πίνακα στο οποίο αφορά.</param>
        /// <param name="dataObject">Το αντικείμενο της τιμής του <fieldName></param>
        /// <param name="namedArgs">Πρόσθετα ορίσματα.</param>
        /// <returns>Επιστρέφει την τιμή για το τμήμα της επιθυμητής μάσκας.</returns>
        internal string GetCodePartValue(string part, string tableName, string fieldName, acDataObject dataObject, Dictionary<string, object> namedArgs)
        {
            ecCodeMaskType maskType = Types.FirstOrDefault(p => p.Name == part);

            if (maskType != null && maskType.Kind == ecCodeMaskTypeKind.Query)
                return maskType.GetPartValue(AppContext, dataObject);
            else
                // επιστρέφει την ειδική τιμή του τμήματος:
                return GetSpecificPartCore(part, tableName, fieldName, dataObject, namedArgs);
        }

        #region Εσωτερική κλάση

        /// <summary>
        /// Εσωτερική κλάση για εύκολη πρόσβαση στα τμήματα της αποθηκευμένης μάσκας. Απλοποιεί τον κώδικα:
        /// </summary>
        private class MaskPartType
        {
            public short Index { get; set; }
            public string Type { get; set; }
            public short Length { get; set; }
            public string Constant { get; set; }
        }

        private class MaskPart : List<MaskPartType>
        {
        }

        #endregion

    }

    /// <summary>
    /// Κλάση που περιλαμβάνει τους κωδικούς των κωδικοποιημένων πινάκων
    /// </summary>
    public static class ecCodeSetupKeys
    {
        public const string Companies = @"ecCOMPANIES";
        public const string Contacts = @"ecCONTACTS";
        public const string Traders = @"ecTRADERS";
        public const string Customers = @"ecCUSTOMERS";
        public const string Suppliers = @"ecSUPPLIERS";
        public const string Banks = @"ecBANKS";
        public const string Debtors = @"ecDEBTORS";
        public const string Creditors = @"ecCREDITORS";
        public const string Items = @"ecITEMS";
        public const string Services = @"ecSERVICES";
        public const string Agents = @"ecAGENTS";
        public const string Salesmen = @"ecSALESMEN";
        public const string Collectors = @"ecCOLLECTORS";
        public const string Dealers = @"ecDEALERS";
        public const string Projects = @"ecPROJECTS";
        public const string Banknotes = @"ecBANKNOTES";
        public const string Employees = @"ecEMPLOYEES";
        public const string Resources = @"ecRESOURCES";
        public const string Actions = @"ecACTIONS";

        /// <summary>
        /// Επιστρέφει ένα αντικείμενο τύπου ecCodeMasksBase που αντιστοιχεί στο
        /// όνομα του πίνακα.
        /// </summary>
        /// <param name="tableName">Το όνομα του πίνακα</param>
        /// <returns>Ένα αντικείμενο τύπου ecCodeMasksBase</returns>
        public static ecCodeMasksBase GetCodeMaskHelper(string tableName, IpoAppContext appContext)
        {
            if (
                (tableName == ecCodeSetupKeys.Companies)   ||
                (tableName == ecCodeSetupKeys.Contacts)    ||
                (tableName == ecCodeSetupKeys.Traders)     ||
                (tableName == ecCodeSetupKeys.Banks)       ||
                (tableName == ecCodeSetupKeys.Items)       ||
                (tableName == ecCodeSetupKeys.Services)    ||
                (tableName == ecCodeSetupKeys.Agents)      ||
                (tableName == ecCodeSetupKeys.Salesmen)    ||
                (tableName == ecCodeSetupKeys.Collectors)  ||
                (tableName == ecCodeSetupKeys.Dealers)     ||
                (tableName == ecCodeSetupKeys.Projects)    ||
                (tableName == ecCodeSetupKeys.Banknotes)   ||
                (tableName == ecCodeSetupKeys.Employees)   ||
                (tableName == ecCodeSetupKeys.Resources)   ||
                (tableName == ecCodeSetupKeys.Actions)
               )
                return new ecCodeMasksBase(appContext);
            else if (tableName == ecCodeSetupKeys.Customers)
                return poSys.Create<ecCodeMasksBase>("ZaldeMex.Obj.INF.Arrays",
                    "ZaldeMex.Obj.INF.Arrays.Miscellaneous.ecCodeMasksCustomers",
                    appContext);
            else if (tableName == ecCodeSetupKeys.Suppliers)
                return poSys.Create<ecCodeMasksBase>("ZaldeMex.Obj.INF.Arrays",
                    "ZaldeMex.Obj.INF.Arrays.Miscellaneous.ecCodeMasksSuppliers",
                    appContext);
            else if (tableName == ecCodeSetupKeys.Creditors)
                return poSys.Create<ecCodeMasksBase>("ZaldeMex.Obj.INF.Arrays",
                    "ZaldeMex.Obj.INF.Arrays.Miscellaneous.ecCodeMasksCreditors",
                    appContext);
            else if (tableName == ecCodeSetupKeys.Debtors)
                return poSys.Create<ecCodeMasksBase>("ZaldeMex.Obj.INF.Arrays",
                    "ZaldeMex.Obj.INF.Arrays.Miscellaneous.ecCodeMasksDebtors",
                    appContext);

            return null;
        }
    }

    public enum ecCodeMaskTypeKind
    {
        Func,
        Const,
        Query
    }

    /// <summary>
    /// Cache item με την αποθηκευμένη μάσκα του ορισμού
    /// </summary>
    public class ecMaskItem : IpoCacheItem
    {
        /// <summary>
        /// Κατασκευασμένη μάσκα του ορισμού:
        /// </summary>
        public string Mask { get; set; }

        /// <summary>
        /// Κατασκευασμένο κενό κείμενο της μάσκας:
        /// </summary>
        public string MaskNullText { get; set; }

        /// <summary>
        /// Δήλωση αν επιτρέπεται ή όχι η επεξεργασία κωδικού
        /// </summary>
        public bool IsEditable { get; set; }
    }

}
