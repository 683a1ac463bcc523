/*
 * A serializable business-logic script that ties the generic script base to the business-logic
 * context and adds no members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Fenvovia.Libs.Base.Script;

namespace Fenvovia.Libs.Base.Logic
{
    [Serializable]
    public class poScriptBusinessLogicScript : poScript<poScriptBusinessLogicContext>
    {
    }
}
