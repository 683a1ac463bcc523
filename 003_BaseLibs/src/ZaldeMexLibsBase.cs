#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Schema;
using EvriVex.Libs.Base;
using EvriVex.Libs.Base.DataObjects;
using EvriVex.Libs.Base.Flags;

namespace ZaldeMex.Libs.Base
{
    /// <exclude />
    /// <summary>
    /// Facilities dell'applicazione
    /// </summary>
    class ecAppFacilities : Fenvovia.Libs.Base.Interfaces.IpoAppContextInit, EvriVex.Libs.Base.Interfaces.IacFacilities, Fenvovia.Libs.Base.Interfaces.IpoFacilities
    {

        private int maxWarehouses;
        private Fenvovia.Libs.Base.Interfaces.IpoAppContext context;
        private List<Enum> moduleRequirements;
        private List<Enum> features;

        /// <summary>
        /// Inizializza le variabili non gestite da app context
        /// </summary>
        /// <param name="appContext"></param>
        void Fenvovia.Libs.Base.Interfaces.IpoAppContextInit.Init(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext)
        {
            Modules = new List<Enum>();
            Packages = new List<Enum>();

            context = appContext;

            // packages
            Packages.AddRange(context.SchemaApplication.Packages);

            // modules
            foreach (Enum module in Enum.GetValues(typeof(acModules)))
            {
                Modules.Add(module);
            }

            // packages requirements
            SetModuleRequirements(new List<Enum>());

            // modules requirements
            foreach (Enum requirement in Enum.GetValues(typeof(acModuleRequirements)))
            {
                GetModuleRequirements().Add(requirement);
            }

            // features fra modules e packages
            SetFeatures(new List<Enum>());
            foreach (Enum feature in Enum.GetValues(typeof(acModules)))
            {
                GetFeatures().Add(feature);
            }

            // warehouses
            maxWarehouses = 2;

        }

        /// <exclude />
        /// <summary>
        /// Restituisce una stringa contenente la rappresentazione sotto forma di stringa di una certa costante
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public string GetPackageDescription(Enum a)
        {
            return a.ToString();
        }

        /// <exclude />
        /// <summary>
        /// Restituisce una stringa contenente la rappresentazione sotto forma di stringa di un certo modulo funzionale
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public string GetModuleDescription(Enum a)
        {
            return a.ToString();
        }

        /// <summary>
        /// Elenco dei requisiti dei moduli funzionali
        /// </summary>
        /// <returns></returns>
        public List<Enum> GetModuleRequirements()
        {
            return moduleRequirements;
        }

        /// <summary>
        /// Elenco dei requisiti dei moduli funzionali
        /// </summary>
        /// <param name="a"></param>
        private void SetModuleRequirements(List<Enum> a)
        {
            moduleRequirements = a;
        }

        /// <summary>
        /// Elenco delle funzionalità dipendenti dai package installati/disponibili
        /// </summary>
        /// <returns></returns>
        public List<Enum> GetFeatures()
        {
            return features;
        }

        /// <summary>
        /// Elenco delle funzionalità dipendenti dai package installati/disponibili
        /// </summary>
        /// <param name="a"></param>
        private void SetFeatures(List<Enum> a)
        {
            features = a;
        }

        /// <exclude />
        /// <summary>
        /// Elenco dei moduli funzionali attivi
        /// </summary>
        public List<Enum> Modules { get; private set; }

        /// <exclude />
        /// <summary>
        /// Elenco dei package di sistema installati
        /// </summary>
        public List<Enum> Packages { get; private set; }

        /// <exclude />
        /// <summary>
        /// Verifica se è attivo almeno uno dei moduli indicati
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public bool ModuleIsActive(params Enum[] flag)
        {
            foreach (Enum module in flag)
            {
                if (Modules.Contains(module))
                {
                    return true;
                }
            }

            return false;

        }

        /// <exclude />
        /// <summary>
        /// Verifica se è installato almeno uno dei package indicati
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public bool PackageIsActive(params Enum[] flag)
        {
            foreach (Enum package in flag)
            {
                if (Packages.Contains(package))
                {
                    return true;
                }
            }
            return false;
        }

        /// <exclude />
        /// <summary>
        /// Numero massimo di magazzini gestiti
        /// </summary>
        /// <returns></returns>
        public int GetMaxWarehouses()
        {
            return maxWarehouses;
        }

        public bool IsDemo
        {
            get
            {
                return false;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

    }
}

namespace ZaldeMex.Libs.Base.DataObjects
{
    /// <summary>
    /// Opzioni del DataObject
    /// </summary>
    [poSchemaDbTablePkey("ecID")]
    public class ecDataObject : EvriVex.Libs.Base.DataObjects.acDataObject
    {

        /// <summary>
        /// Inizializzazione campi del record
        /// </summary>
        /// <param name="appContext"></param>
        protected override void InitValues(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext)
        {
            base.InitValues(appContext);

            // imposto il codice temporaneo per la codifica automatica
            if ((Owner.Structure.Flags).ContainsKey(acDataObjectsCollectionFlags.ArrayAutoCodeField)
                && appContext.GetService<acSystemParams>().IsAutoCodeArray(Owner.Structure.TableName))
                SetValue(((Owner.Structure.Flags)[acDataObjectsCollectionFlags.ArrayAutoCodeField]).ToString(), "*");
        }

        [poSchemaDbTableFieldAttribute(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "ecID", true, DefaultValue = "@@NewGuid")]
        public string ID
        {
            get { return GetValue<string>("ID"); }
            set { SetValue("ID", value); }
        }
    }

    /// <summary>
    /// Collection di DataObject
    /// </summary>
    public class ecDataObjectsCollection<T> : EvriVex.Libs.Base.DataObjects.acDataObjectsCollection<T> where T : ecDataObject
    {

        /// <exclude />
        /// <summary>
        /// Esegue l'inizializzazione della struttura dati
        /// </summary>
        /// <remarks>Non chiama direttamente la funzione InitDesigner, poichè le collection derivate fanno eventuali override di Init e InitDesigner.
        /// Quindi in determinate condizioni il sistema precede alle seguenti chiamate:
        /// INIT all'avvio dell'applicazione
        /// INIT una tantum quando esegue la prima istanza e dopo il caricamento degli assembly
        /// INITDESIGNER ad ogni elaborazione
        ///
        /// In InitDesigner è possibile fare riferimento solo alla struttura dati dello schema e non a quella calcolata
        /// quindi niente riferimenti a Structure.PrimaryKey per esempio
        /// </remarks>
        protected override void Init()
        {
            base.Init();

            // invoco, perchè non viene eseguita dalla Init di ciascuna collection
            InitDesigner();
        }

    }

    /// <summary>
    /// Opzioni di un oggetto Master
    /// </summary>
    public class ecDataObjectMaster : ecDataObject
    {

       /// <summary>
        /// Data creazione
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Physical, "ecCreationDate", true)]
        public DateTime? CreationDate
        {
            get { return GetValue<DateTime?>("CreationDate"); }
            set { SetValue("CreationDate", value); }
        }

        /// <summary>
        /// Data aggiornamento
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Physical, "ecUpdateDate", true)]
        public DateTime? UpdateDate
        {
            get { return GetValue<DateTime?>("UpdateDate"); }
            set { SetValue("UpdateDate", value); }
        }

        /// <summary>
        /// Utente creazione
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "ecCreationUsrsID", true)]
        public string CreationUsrsID
        {
            get { return GetValue<string>("CreationUsrsID"); }
            set { SetValue("CreationUsrsID", value); }
        }

        /// <summary>
        /// Utente aggiornamento
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "ecUpdateUsrsID", true)]
        public string UpdateUsrsID
        {
            get { return GetValue<string>("UpdateUsrsID"); }
            set { SetValue("UpdateUsrsID", value); }
        }

        /// <summary>
        /// Numero di revisione
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Physical, "ecRevisionNumber", true, DefaultValue = 1)]
        public int? RevisionNumber
        {
            get { return GetValue<int?>("RevisionNumber"); }
            set { SetValue("RevisionNumber", value); }
        }

    }

    /// <summary>
    /// Collection di tipo OBJMASTER
    /// </summary>
    public class ecDataObjectsMasterCollection<T> : ecDataObjectsCollection<T> where T : ecDataObject
    {

        /// <summary>
        /// Inizializzazione struttura dati
        /// Definisce il campo di controllo della concorrenza
        /// </summary>
        /// <remarks>La revision viene controllata solo da DataObjectUpdt</remarks>
        protected override void InitDesigner()
        {
            base.InitDesigner();

            Structure.Flags[poDataObjectFlags.RevisionField] = "ecRevisionNumber";
        }

    }

    /// <summary>
    /// DataObject di tipo OBJARRAY
    /// </summary>
    public class ecDataObjectArray : ecDataObject
    {

        /// <summary>
        /// Numero di revisione
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Physical, "ecRevisionNumber", true, DefaultValue = 1)]
        public int? RevisionNumber
        {
            get { return GetValue<int?>("RevisionNumber"); }
            set { SetValue("RevisionNumber", value); }
        }
    }

    /// <summary>
    /// Collection di tipo OBJARRAY
    /// </summary>
    public class ecDataObjectsArrayCollection<T> : ecDataObjectsCollection<T> where T : ecDataObjectArray
    {

        /// <summary>
        /// Definisce campo di controllo della concorrenza
        /// </summary>
        protected override void InitDesigner()
        {

            base.InitDesigner();

            Structure.Flags[poDataObjectFlags.RevisionField] = "ecRevisionNumber";
        }

    }
    /// <summary>
    /// DataObject di tipo OBJARRAY con Codice e descrizione
    /// </summary>
    public class ecDataObjectArrayCodeName : ecDataObjectArray
    {

        /// <summary>
        /// Codice elemento
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "ecCode", true, 15)]
        public string Code
        {
            get { return GetValue<string>("Code"); }
            set { SetValue("Code", value); }
        }

        /// <summary>
        /// Descrizione
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "ecName", true, 100)]
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue("Name", value); }
        }

    }

    /// <summary>
    /// Collection di tipo OBJARRAY con Codice e descrizione
    /// </summary>
    public class ecDataObjectsArrayCodeNameCollection<T> : ecDataObjectsArrayCollection<T> where T : ecDataObjectArrayCodeName
    {

        /// <exclude />
        protected override void InitDesigner()
        {
            base.InitDesigner();

            Structure.Flags[poDataObjectFlags.SignatureFields] = "Code;Name";
        }

    }
    /// <summary>
    /// DataObject di tipo OBJARRAY con opzioni per l'utilizzo in TREE
    /// </summary>
    public class ecDataObjectTreeCodeName : ecDataObjectArrayCodeName
    {

        /// <summary>
        /// Campo che identifica una gerarchia
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "ecParentID", false)]
        public string ParentID
        {
            get { return GetValue<string>("ParentID"); }
            set { SetValue("ParentID", value); }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Physical, "ecSortNumber", true)]
        public int? SortNumber
        {
            get { return GetValue<int?>("SortNumber"); }
            set { SetValue("SortNumber", value); }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "ecInnerCode", true, 255)]
        public string InnerCode
        {
            get { return GetValue<string>("InnerCode"); }
            set { SetValue("InnerCode", value); }
        }

        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        /// <param name="appContext"></param>
        protected override void InitValues(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext)
        {
            base.InitValues(appContext);

            int? maxSortNumber = Owner.Cast<ecDataObjectTreeCodeName>().Max(p => p.SortNumber);

            if (maxSortNumber == null)
                SortNumber = 1;
            else
                SortNumber = maxSortNumber.Value + 1;
        }

    }

    public class ecDataObjectsTreeCodeNameCollection<T> : ecDataObjectsArrayCodeNameCollection<T> where T : ecDataObjectTreeCodeName
    {
    }
}

namespace ZaldeMex.Libs.Base.Runtime
{

    /// <summary>
    /// Collega i campi delegato di un tipo ai metodi corrispondenti del modulo dell'assembly
    /// </summary>
    class DelegateFieldBinder
    {

        internal delegate void FieldDelegate(object o);

        internal static System.Reflection.Module HostModule;

        static DelegateFieldBinder()
        {
            HostModule = typeof(DelegateFieldBinder).Assembly.ManifestModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindFields(Int32 typemdt)
        {
            Type t = HostModule.ResolveType(0x02000000 + typemdt);

            foreach (var f in t.GetFields())
            {
                var m = ((System.Reflection.MethodInfo)(HostModule.ResolveMethod(f.MetadataToken + 0x06000000)));

                f.SetValue(null, Delegate.CreateDelegate(t, m));
            }

        }
    }
}
