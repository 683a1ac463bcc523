/*
 * Returns a nullable decimal count for a driver key, taken either from an optional data object or
 * from a related field's string value.
 */
using System;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoDecimalsDriver
    {
        Nullable<short> GetDecimals(string decimalDriver, DataObjects.poDataObject obj = null);
        
        Nullable<short> GetDecimalsFromString(string decimalDriver, string relativeFieldValue);
    }
}
