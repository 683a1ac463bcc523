namespace Fenvovia.Libs.Base.MessageCenter
{
    /// <summary>
    /// Message texts by key. The framework ships no translations, so a message is its default (English) text.
    /// </summary>
    public class MessageData
    {
        public string Translate(string key, string defaultText)
        {
            return defaultText;
        }
    }
}
