/*
 * Defines a callback delegate type that takes one poHostServiceResultContract and returns nothing.
 */
namespace Fenvovia.Libs.Base.Communications {
    using Fenvovia.Libs.Base.Helpers;
    using Fenvovia.Libs.Base.Interfaces;

    public class poChatComEventHandlers {
        public delegate void CallbackHandler(poHostServiceResultContract resultContract);
    }
}
