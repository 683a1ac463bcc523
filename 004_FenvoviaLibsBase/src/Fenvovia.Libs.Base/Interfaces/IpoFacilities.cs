/*
 * Reports the available packages and modules as Enum lists, answers whether given flags are
 * active, describes each flag, and exposes demo and read-only states.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoFacilities
    {
        List<Enum> Packages { get; }
        List<Enum> Modules { get; }

        bool ModuleIsActive(params Enum[] flag);
        bool PackageIsActive(params Enum[] flag);
        string GetPackageDescription(Enum flag);
        string GetModuleDescription(Enum flag);

        bool IsDemo { get; }
        bool IsReadOnly { get; }

    }
}
