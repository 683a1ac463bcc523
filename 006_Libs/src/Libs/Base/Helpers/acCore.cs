/*
 * Holds one shared constant, a default subscription duration of 90.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Interfaces;

namespace EvriVex.Libs.Base.Helpers
{
    public static class Consts
    {
        public const int SUBSCRIPTION_DEFAULT_DURATION = 90;
    }
}
