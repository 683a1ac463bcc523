using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.Interfaces;
using EvriVex.Libs.Base.Flags;
using EvriVex.Libs.Base.Interfaces;

namespace EvriVex.Libs.Base.Helpers
{
    class acFacilities : IpoAppContextInit, IacFacilities
    {
        private int _MaxWarehouses;

        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            Packages = new List<Enum>(appContext.SchemaApplication.Packages);
            Modules = Enum.GetValues(typeof(acModules)).Cast<Enum>().ToList();

            _MaxWarehouses = 2;
        }

        public List<Enum> Packages { get; private set; }

        public List<Enum> Modules { get; private set; }

        public bool ModuleIsActive(params Enum[] flag)
        {
            return flag.Any(p => Modules.Contains(p));
        }

        public bool PackageIsActive(params Enum[] flag)
        {
            return flag.Any(p => Packages.Contains(p));
        }

        public string GetPackageDescription(Enum flag)
        {
            return flag.ToString();
        }

        public string GetModuleDescription(Enum flag)
        {
            return flag.ToString();
        }

        public int GetMaxWarehouses()
        {
            return _MaxWarehouses;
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
