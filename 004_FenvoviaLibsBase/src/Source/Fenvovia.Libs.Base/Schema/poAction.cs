/*
 * Defines the base for schema actions. An action reads its domain, name, packages and modules from
 * attributes on its concrete class. It runs through Invoke, which checks it, reports it to the
 * schema application and then calls the overridable InvokeCore. IpoAppContextInit.Init must run
 * before Invoke, IsEnabled or the access-right checks, since all of them use the stored app
 * context. Whether an action may run combines the administrator and system-user flags, active
 * packages and modules from IpoFacilities, and user access rights from IpoAccessRights. Derived
 * classes change behaviour through virtual hooks such as ValidateCore, AbortInvoke, Prepare,
 * IsEnabledCore and the Form methods.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.GlobalResources;
using poResources = dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o;

namespace Fenvovia.Libs.Base.Schema {
    public class poAction : IpoAppContextInit {
        /// <summary>
        /// Stays null until IpoAppContextInit.Init stores the context.
        /// </summary>
        IpoAppContext appContext;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poAction() {
            // Logging is on by default; InvokeNoLog turns it off only for the length of one call.
            this.writeLog = true;
            // Until set otherwise, ToString shows GroupDescription and the full type name, e.g.
            // "All - Some.Namespace.MyAction".
            this.Description = GetType().FullName;
            this.GroupDescription = "All";
        }

        protected IpoAppContext AppContext {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
            return appContext;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
                this.appContext = value;
            }
        }

        bool requiredAdministrator;
        /// <summary>
        /// When true, IsEnabled returns false and Validate throws unless poSystemParams reports an
        /// administrator.
        /// </summary>
        public bool RequiredAdministrator {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return requiredAdministrator;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                requiredAdministrator = value;
            }
        }
        
        bool requiredSystemUser;
        /// <summary>
        /// When true, IsEnabled returns false for a user that poSystemParams does not mark as a
        /// system user; Validate sees this only through IsEnabled.
        /// </summary>
        public bool RequiredSystemUser {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return requiredSystemUser;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                requiredSystemUser = value;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IpoAppContextInit.Init(IpoAppContext appContext) {
            AppContext = appContext;
            // Only poSchemaActionAttribute declared on the concrete class itself is read, because
            // inherit is false. Without one, Domain, Name and DomainName stay null.
            var attrs = GetType().GetCustomAttributes(typeof(poSchemaActionAttribute), false) as poSchemaActionAttribute[];
            if (attrs.Length > 0) {
                Domain = attrs[0].Domain;
                Name = attrs[0].Name;
                // Joins the two with a semicolon: Domain "Sales" and Name "Orders" give
                // "Sales;Orders", the same key form that GetAccessRights matches against.
                DomainName = attrs[0].Domain + ";" + attrs[0].Name;
            }
            // The virtual Init runs last, so overrides already see AppContext and the names.
            Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Init() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Validate() {
            if (!this.IsEnabled)
                throw new poException(poExceptionType.System, poResources.L6jEdDJCG6());
            ValidateCore();
            ValidateAccessRights();
            
            if (RequiredAdministrator && !AppContext.GetService<poSystemParams>().IsAdministrator)
                throw new poException(poExceptionType.System, poResources.kMhErEumN3());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void ValidateCore() {
        }
        
        bool writeLog;
        public bool WriteLog {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Both the overridable WriteLogCore and the per-call flag must be true, so a
                // subclass returning false from WriteLogCore disables logging on every call.
                return WriteLogCore && writeLog;
            }
        }

        protected virtual bool WriteLogCore {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal object Invoke(params object[] args) {
            if (AbortInvoke())
                return null;
            
            Validate();
            AppContext.SchemaApplication.ActionInvoked(this);
            Prepare();
            return InvokeCore(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool AbortInvoke() {
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Prepare() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object InvokeNoLog(params object[] args) {
            // The flag is cleared for the whole call and set back to true in finally, even when
            // Invoke throws; WriteLog reads false in the meantime.
            writeLog = false;
            try {
                return Invoke(args);
            } finally {
                writeLog = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ValidateAccessRights() {
            if (!this.HasAccessRights)
                throw new poException(poExceptionType.System, poResources.ULse9w6lmQ());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected poAccessRightsInfo GetAccessRights() {
            var action = string.Empty;
            if (AppContext.SystemParams.IsAdministratorOrSystemUser)
                return new poAccessRightsInfo { Action = action, View = 1, Insert = 1, Modify = 1, Delete = 1 };
            var attrs = (poSchemaActionAttribute[])GetType().GetCustomAttributes(typeof(poSchemaActionAttribute), false);
            if (attrs.Length > 0) {
                var rs = AppContext.GetService<IpoAccessRights>().GetUserAccessRights();
                action = attrs[0].Domain + ";" + attrs[0].Name;
                // Find returns the first matching entry, so with duplicate entries only the first
                // counts.
                var itm = rs.Find(p => p.Action == action);
                if (itm != null)
                    return itm;
            }
            return new poAccessRightsInfo { Action = action, View = 1, Insert = 1, Modify = 1, Delete = 1 };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual object InvokeCore(params object[] args) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void FormShow(poFormArgs args) {
            throw new NotImplementedException();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual bool FormShowDialog(IpoForm owner, poFormArgs args, Action<IpoForm> act) {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual Type FormGetType() {
            throw new NotImplementedException();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual IpoForm FormCreate(poFormArgs args) {
            throw new NotImplementedException();
        }

        public string AssemblyName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
            // Keeps only the file-name part of the assembly's path.
            return Path.GetFileName(GetType().Assembly.Location);
            }
        }
        
        public string ClassName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
            return GetType().Name;
            }
        }
        
        List<Enum> packages;
        public List<Enum> Packages {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Built once per instance on first read from every poSchemaActionPackageAttribute
                // on the concrete class, flattening their Flags in attribute order. The same list
                // object is returned on each later read.
                if (packages == null) {
                    packages = new List<Enum>();
                    var attrs = GetType().GetCustomAttributes(typeof(poSchemaActionPackageAttribute), false) as poSchemaActionPackageAttribute[];
                    foreach (var a in attrs)
                        packages.AddRange(a.Flags);
                }
                return packages;
            }
        }

        List<Enum> modules;
        public List<Enum> Modules {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Built once on first read from the module attributes, in the same way as
                // Packages.
                if (modules == null) {
                    modules = new List<Enum>();
                    var attrs = GetType().GetCustomAttributes(typeof(poSchemaActionModuleAttribute), false) as poSchemaActionModuleAttribute[];
                    foreach (var a in attrs)
                        modules.AddRange(a.Flags);
                }
                return modules;
            }
        }
        
        public string PackagesString {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Stays null when Packages is empty; otherwise the flag names are joined with
                // commas, e.g. two flags A and B give "A,B".
                string pkgstr = null;
                foreach (var enm in this.Packages) pkgstr += (pkgstr == null ? enm.ToString() : "," + enm.ToString());
                return pkgstr;
            }
        }

        public string ModulesString {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Null when Modules is empty, comma-joined otherwise, as in PackagesString.
                string mdlstr = null;
                foreach (var enm in this.Modules) mdlstr += (mdlstr == null ? enm.ToString() : "," + enm.ToString());
                return mdlstr;
            }
        }
        
        string domain;
        public string Domain {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
            return domain;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
                domain = value;
            }
        }
        
        string name;
        public string Name {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
            return name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
                name = value;
            }
        }
        
        string domainName;
        public string DomainName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
            return domainName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
                domainName = value;
            }
        }
        
        string description;
        public string Description {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
            return description;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                description = value;
            }
        }
        
        string groupDescription;
        public string GroupDescription {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
            return groupDescription;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                groupDescription = value;
            }
        }
        
        public bool HasAccessRights {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // True only when the matching rights entry, or the full-rights default, has View
                // equal to 1; ValidateAccessRights throws otherwise.
                return GetAccessRights().View == 1;
            }
        }
        
        public bool HasInsertAccessRight {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Uses the same lookup as HasAccessRights but tests Insert instead of View.
                return GetAccessRights().Insert == 1;
            }
        }
        
        public bool IsEnabled {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // The role requirements return false before IsEnabledCore is consulted, so an
                // override cannot enable an action that the current user's role excludes.
                if (RequiredAdministrator && !AppContext.GetService<poSystemParams>().IsAdministrator) return false;
                if (RequiredSystemUser && !AppContext.GetService<poSystemParams>().IsSystemUser) return false;

                var hasAccess = false;
                // An action with no package attribute or no module attribute starts from false,
                // and IsEnabledCore receives false.
                if (this.Packages.Count > 0 && this.Modules.Count > 0) {
                    hasAccess = true;
                    var facilities = AppContext.GetService<IpoFacilities>();
                    // With no IpoFacilities service the action counts as available. With one, at
                    // least one listed package and then at least one listed module must be active.
                    // For example, Packages {P1, P2} with only P2 active passes the first loop on
                    // P2; Modules {M1} then needs M1 active to give true.
                    if (facilities != null) {
                        hasAccess = false;
                        foreach (var enm in Packages) {
                            hasAccess = facilities.PackageIsActive(enm);
                            if (hasAccess)
                                break;
                        }
                        // Modules are checked only when some package is active.
                        if (hasAccess) {
                            hasAccess = false;
                            foreach (var enm in Modules) {
                                hasAccess = facilities.ModuleIsActive(enm);
                                if (hasAccess)
                                    break;
                            }
                        }
                    }
                }
                return IsEnabledCore(hasAccess);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool IsEnabledCore(bool isEnabled) {
            return isEnabled;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            return GroupDescription + " - " + Description;
        }
    }
}
