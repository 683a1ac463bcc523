using System.Collections.Generic;

namespace Fenvovia.Libs.GlobalResources
{
    /// <summary>
    /// Validation and constraint messages of the data info logic objects
    /// </summary>
    public static class StrRes
    {
        public static string poErrAddErrorPKeyDataInfoInfo { get { return "The data info {0} has no primary key field."; } }
        public static string poErrRecNotFound { get { return "The record was not found."; } }
        public static string poErrValidationNotNull { get { return "{0} is required."; } }
        public static string poErrValidationMaxStringSize { get { return "{0} is too long."; } }
        public static string poErrValidationMinValue { get { return "{0} must be at least {1}."; } }
        public static string poErrValidationMaxValue { get { return "{0} must be at most {1}."; } }
        public static string poErrorObjectRevisionDifferentFromDB { get { return "The record was changed by another user. Reload it and try again."; } }
        public static string poErrConstraintServerMsgUpdateParentKeyTable { get { return "The value does not exist in table {0}."; } }
        public static string poErrConstraintServerMsgDuplicateValue { get { return "The value of {0} already exists in table {1}."; } }
        public static string poErrConstraintServerMsgDeleteParentKeyTable { get { return "The record is used in table {0} and cannot be deleted."; } }
    }

    /// <summary>
    /// Data object rule messages
    /// </summary>
    public static class Resources
    {
        public static string FieldCanNotBeEmpty { get { return "{0} cannot be empty."; } }
    }

    /// <summary>
    /// Messages of the delete of a master logic object
    /// </summary>
    public static class ML
    {
        public static class Message
        {
            public static class Delete
            {
                public static string NoDeletedRecord() { return "No record was deleted."; }
                public static string MoreThanOneRecord() { return "More than one record was deleted."; }
                public static string RecordModified() { return "The record was changed by another user. Reload it and try again."; }
            }
        }
    }

    /// <summary>
    /// Messages of the script context and the import scripts
    /// </summary>
    public static class poStrings
    {
        public static string InvalidValueFormat() { return "The value '{1}' of {0} is not valid."; }
        public static string ScriptNotFound() { return "The script {0} was not found."; }
    }

    /// <summary>
    /// Texts of the script dialogs wrapper
    /// </summary>
    public static class poGR
    {
        public static string GetResource_1021_00_003() { return "Dialogs can be shown only on the client."; }
    }

    /// <summary>
    /// Texts of the entity operations script wrapper
    /// </summary>
    public static class EntityOperations_ResourceStrings
    {
        public static string PostEntityDescr { get { return "Posts a data set to the entity operations of a logic object."; } }
    }

    /// <summary>
    /// Texts of the export file names
    /// </summary>
    public static class poTranslator
    {
        public static class GlobalDictionary
        {
            public static readonly poTranslatorText poGL_errInvalidFileName1 = new poTranslatorText("The file name is not valid.");
        }
    }

    public class poTranslatorText
    {
        private readonly string text;

        public poTranslatorText(string text)
        {
            this.text = text;
        }

        public string poLocalize()
        {
            return text;
        }
    }

    /// <summary>
    /// Texts of the Windows scheduler tasks
    /// </summary>
    public static class poResText
    {
        public static class Global
        {
            public static string PassInterval { get { return "The next execution time has not been reached yet."; } }
        }
    }

    public enum poErrsEnum
    {
        InvalidFtpConfigObject
    }

    /// <summary>
    /// Error texts by code
    /// </summary>
    public static class poErr
    {
        public static string GetErr(poErrsEnum err)
        {
            switch (err)
            {
                case poErrsEnum.InvalidFtpConfigObject:
                    return "The FTP configuration is not valid.";
            }
            return err.ToString();
        }
    }

    public enum TLanguageType
    {
        Error
    }

    /// <summary>
    /// Texts of the task flows by key and kind
    /// </summary>
    public static class TDictionary
    {
        private static readonly Dictionary<string, string> errors = new Dictionary<string, string>()
        {
            { "GroundStepIsEmpty", "The step is required." },
        };

        public static string Language(string key, TLanguageType type)
        {
            string text;
            return type == TLanguageType.Error && errors.TryGetValue(key, out text) ? text : key;
        }
    }

    /// <summary>
    /// Texts of the scheduler actions by key
    /// </summary>
    public static class poStringResources
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>()
        {
            { "sr.poSchedulerNamespace.ExecScript_Description", "Execute a script" },
            { "sr.poSchedulerNamespace.ExecScript_InfoExceptionInvokeExecutionFinished", "The script has been executed." },
            { "sr.poSchedulerNamespace.ExecScript_InfoFaultInvokeExecution", "The script could not be executed." },
            { "sr.poSchedulerNamespace.taskRefreshSSAS_Description", "Refresh an Analysis Services cube" },
            { "sr.poSchedulerNamespace.taskRefreshSSAS_InfoFaultInvokeExecutionFinished", "The cube has been refreshed." },
            { "sr.poSchedulerNamespace.taskRefreshSSAS_InfoFaultInvokeExecution", "The cube could not be refreshed." },
        };

        public static string Message(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }

    /// <summary>
    /// Messages of the task list imports by key
    /// </summary>
    public static class Globales
    {
        private static readonly Dictionary<string, string> messages = new Dictionary<string, string>()
        {
            { "SELECCIONLISTADATASOURCE_INSERTED", "{0} records inserted." },
            { "SELECCIONLISTADATASOURCE_UPDATED", "{0} records updated." },
            { "SELECCIONLISTADATASOURCE_DELETED", "{0} records deleted." },
            { "POCOMMENT_PROPER_VALUE", "The comment is required." },
            { "TASKLIST_TASK_ID", "The task is required." },
            { "TASKLIST_USER", "The user is required." },
        };

        public static string GetMsg(string key)
        {
            string text;
            return messages.TryGetValue(key, out text) ? text : key;
        }
    }
}
