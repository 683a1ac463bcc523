using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Data;
using System.ComponentModel;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Script.Engine;
using Fenvovia.Libs.GlobalResources;


namespace Fenvovia.Libs.Base.Script.EntityOperations
{
    /// <summary>
    /// Класс предоставляет методы для работы с сущностями в различных логиках и пакетах
    /// </summary>
    public class scEntityOperations: scScriptObject {
        protected IpoAppContext _AppContext;

        public scEntityOperations(string variable) : base(variable) 
        {

        }

        protected internal override void Init(IpoAppContext appContext, string variableName, Dictionary<string, object> namedArgs)
        {
            base.Init(appContext, variableName, namedArgs);
            this._AppContext = appContext;

        }

        /// <summary>
        /// Завернуть набор данных, в соответствии с соглашениями операций над сущностями
        /// </summary>        
        public DataSet GetEntityWrapper(DataSet ds)
        {
            return _AppContext.CallObjectMethod<DataSet>("Fenvovia", "EntityOperationsLogic", "GetEntityWrapper", ds);                       
        }

        /// <summary>
        /// Отправить Json-объект на логику и получить набор данных, соответствующий соглашениям операций над сущностями.        
        /// </summary>
        public DataSet SendEntityWrapper(string logicName, string JsonDataset)
        {
            return _AppContext.CallObjectMethod<DataSet>("Fenvovia", "EntityOperationsLogic", "SendEntityWrapper",
                logicName, JsonDataset);                       
        }

        /// <summary>
        /// Отправить набор данных на логику и получить набор данных, соответствующий соглашениям операций над сущностями.        
        /// </summary>
        public DataSet SendEntityWrapper(string logicName, DataSet dataset)
        {
            string JsonDataset = poSys.JsonConvertSerialize(dataset);
            return _AppContext.CallObjectMethod<DataSet>("Fenvovia", "EntityOperationsLogic", "SendEntityWrapper", logicName, JsonDataset);
        }
        /// <summary>
        /// Запросить новый пустой объект.
        /// </summary>
        public DataSet NewEntity(string logicName, poEntityOperationParams operationExtensionparams)
        {
            return _AppContext.CallObjectMethod<DataSet>("Fenvovia", "EntityOperationsLogic", "GetEntity",
                logicName, new List<poEntityOperationGetParams>(), operationExtensionparams);
        }

        /// <summary>
        /// Запросить объект по идентификатору.        
        /// </summary>
        public DataSet GetEntity(string logicName, string entityID, poEntityOperationParams operationExtensionparams)
        {
            return _AppContext.CallObjectMethod<DataSet>("Fenvovia", "EntityOperationsLogic", "GetEntityByID",
                logicName, entityID, operationExtensionparams);
        }

        /// <summary>
        /// Запросить объекты по списку условий (getParams).
        /// </summary>
        public DataSet GetEntity(string logicName, List<poEntityOperationGetParams> getParams, poEntityOperationParams operationExtensionparams)
        {
            return _AppContext.CallObjectMethod<DataSet>("Fenvovia", "EntityOperationsLogic", "GetEntity",
                logicName, getParams, operationExtensionparams);
        }

        /// <summary>
        /// Поместить набор данных в поток сущностей.        
        /// </summary>
        [poScriptFieldDescription("GetDescr")]
        public poEntityOperationResult PostEntity(string logicName, DataSet ds, poEntityOperationParams operationExtensionparams)
        {
            return _AppContext.CallObjectMethod<poEntityOperationResult>("Fenvovia", "EntityOperationsLogic", "PostEntity",
                logicName, ds, operationExtensionparams);
        }

        [poScriptFieldDescription("GetDescr")]
        public poEntityOperationResult PostEntity(string logicName, string jsonDs, poEntityOperationParams operationExtensionparams)
        {
            return _AppContext.CallObjectMethod<poEntityOperationResult>("Fenvovia", "EntityOperationsLogic", "PostEntity",
                logicName, jsonDs, operationExtensionparams);
        }

        /// <summary>
        /// Получить набор данных c результатам действия над объектом.
        /// </summary>
        public DataSet ObjectActions(string logicName, DataSet ds, string detailName, poEntityAction action, string entityID = null)
        {
            return _AppContext.CallObjectMethod<DataSet>("Fenvovia", "EntityOperationsLogic", "ObjectActions", logicName, ds, detailName, action, entityID);                       
        }

        /// <summary>
        /// Запустить действия над объектом. jsonDs должен содержать JSON-представление набора данных поля объекта.
        /// </summary>
        public DataSet ObjectActions(string logicName, string jsonDs, string detailName, poEntityAction action, string entityID = null)
        {
            return _AppContext.CallObjectMethod<DataSet>("Fenvovia", "EntityOperationsLogic", "ObjectActions", logicName, jsonDs, detailName, action,
                entityID);                       
        }

        /// <summary>
        /// Подготовить хранилище объекта
        /// </summary>
        public poDataObjectsStorage PrepareStorage(string logicName, DataSet ds)
        {
            return _AppContext.CallObjectMethod<poDataObjectsStorage>("Fenvovia", "EntityOperationsLogic", "PrepareStorage", logicName, ds);            
        }

        [Browsable(false)]
        public static string GetDescr(string name)
        {
            switch (name) {
                case "PostEntity": 
                    return EntityOperations_ResourceStrings.PostEntityDescr;                    
            }

            return null;
        }

    }
}
