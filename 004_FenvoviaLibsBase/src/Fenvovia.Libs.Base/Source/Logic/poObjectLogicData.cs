using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
// Fenvovia
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Customization;
using Fenvovia.Libs.Base.ExtRules;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using System.Reflection;

namespace Fenvovia.Libs.Base.Logic
{
	/// <summary>
	/// Representa uma especialização de um objeto de lógica qualquer.
	/// Este abstrato fornece uma série de facilitadores para a implementação de especializações que passam a representar um objeto de lógica que tem como foco principal a manipulação de dados.
	/// Por exemplo, entidades como o objeto que manipula a entidade cliente, o que manipula os itens de um determinado orçamento, etc.
	/// Especializações de objetos de lógica de dados possuem os métodos básicos Save e Get, além de interagirem automaticamente com clientes dinâmicos de dados (qualquer que seja sua tecnologia).
	/// Os objetos de lógica de dados sempre devem representar uma entidade de dados controlada por um estrutura poDataObjectsCollection e suas poDataObjects filhas.
	/// Possuindo uma esrutura/entidade de dados, um objeto de lógica de dados tem a capacidade de disponibilizar métodos como sGetDataSet para obter os dados como um DataSet do ADO.net, sGet, sSave, sGetInstance, sSaveInstance, entre outras operações.
	/// Possui também maior controle para manipulação de dados, em comparação com usar diretamente o poObjectLogic&lt;T&gt;.
	/// A vantagem de usar esta estrutura está no controle de acesso a métodos de acordo com o tipo de processamento (execução no servidor ou execução no cliente).
	/// </summary>
	public class poObjectLogicData<T> : poObjectLogic<T>, IpoLogicWorkflows where T : poDataObjectsCollection
	{
		#region Init

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poObjectLogicData()
		{
			workflowActions = new List<IpoLogicWorkflow>();
		}

		/// <summary>
		/// Inicializa as ações de fluxo de trabalho disponíveis neste objeto.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Init()
		{
			base.Init();

			var workflowGetAction = new poLogicWorkflowAction()
			{
				Name = "Server Get"
			};
			workflowGetAction.Methods["sDoBeforeGet"] = "Before Get";
			workflowGetAction.Methods["sDoGet"] = "Get";
			workflowGetAction.Methods["sDoAfterGet"] = "After Get";

			WorkflowActions.Add(workflowGetAction);

			var workflowSaveAction = new poLogicWorkflowAction()
			{
				Name = "Server Save"
			};
			workflowSaveAction.Methods["sDoSaveFixData"] = "Fix Data";
			workflowSaveAction.Methods["csDoClientServerSaveValidations"] = "Client/Server Validations";
			workflowSaveAction.Methods["sDoSaveValidations"] = "Validations";
			workflowSaveAction.Methods["sDoBeforeSave"] = "Before Save";
			workflowSaveAction.Methods["sDoSave"] = "Save";
			workflowSaveAction.Methods["sDoAfterSave"] = "After Save";
			workflowSaveAction.Methods["sDoWriteLog"] = "Write Log";

			WorkflowActions.Add(workflowSaveAction);

			var workflowClientGetAction = new poLogicWorkflowAction()
			{
				Name = "Client Get"
			};
			workflowClientGetAction.Methods["cDoBeforeGet"] = "Before Get";
			workflowClientGetAction.Methods["cDoGet"] = "Get";
			workflowClientGetAction.Methods["cDoAfterGet"] = "After Get";

			WorkflowActions.Add(workflowClientGetAction);

			var workflowClientSaveAction = new poLogicWorkflowAction()
			{
				Name = "Client Save"
			};
			workflowClientSaveAction.Methods["cDoSaveFixData"] = "Fix Data";
			workflowClientSaveAction.Methods["csDoClientServerSaveValidations"] = "Client/Server Validations";
			workflowClientSaveAction.Methods["cDoSaveValidations"] = "Validations";
			workflowClientSaveAction.Methods["cDoBeforeSave"] = "Before Save";
			workflowClientSaveAction.Methods["cDoSave"] = "Save";
			workflowClientSaveAction.Methods["cDoAfterSave"] = "After Save";

			WorkflowActions.Add(workflowClientSaveAction);
		}
		#endregion

		#region Métodos de suporte ao cliente e ao servidor

		[poObjectMethod("GetTableName", poObjectMethodKind.Both)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected string GetTableName()
		{
			return poDataObjectsFactory.Create<T>(this.AppContext).Structure.TableName;
		}

		/// <summary>
		/// Retorna uma instância vazia da coleção de dados.
		/// </summary>
		/// <returns>Uma instância vazia da coleção de dados.</returns>
		[poObjectMethod("GetEmptyCollection", poObjectMethodKind.Both)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected T GetEmptyCollection()
		{
			return poDataObjectsFactory.Create<T>(this.AppContext);
		}

		/// <summary>
		/// Obtém um objeto poDataObjectsGetPath ou uma especialização deste para os métodos sGet/sGetInstance e sGetDataSet/csGetDataSet.
		/// Esse objeto serve para passar qualquer informação customizada que dê suporte ao método de obtenção de dados, reesrito na especialização.
		/// </summary>
		/// <returns>Um objeto do tipo poDataObjectsGetPath.</returns>
		[poObjectMethod("GetPath", poObjectMethodKind.Both)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual poDataObjectsGetPath GetPath()
		{
			return new poDataObjectsGetPath(poDataObjectsFactory.Create<T>(this.AppContext).Structure.TableName);
		}

		/// <summary>
		/// Obtém um objeto poDataObjectsSavePath ou uma especialização deste para os métodos de salvamento: sSave/sSaveInstance e csSave/csSaveInstance.
		/// Esse objeto serve para passar qualquer informação customizada que dê suporte ao método de salvamento de dados, reesrito na especialização.
		/// </summary>
		/// <returns>Um objeto do tipo poDataObjectsSavePath.</returns>
		[poObjectMethod("SavePath", poObjectMethodKind.Both)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual poDataObjectsSavePath SavePath()
		{
			return new poDataObjectsSavePath(poDataObjectsFactory.Create<T>(this.AppContext).Structure.TableName);
		}
		#endregion

		#region sGet/sGetInstance

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected T sGetCore(poDataObjectsGetPath path)
		{
			if (poSys.IsNull(path))
				path = this.InvokeMethod<poDataObjectsGetPath>("GetPath");

			T result = poDataObjectsFactory.Create<T>(this.AppContext);

			// Criando os named arguments
			var namedArgs = new Dictionary<string, object>(); // Dictionary<string, object> ou var

			// Servidor
			InvokeMethod("DoBeforeGet", result, path, namedArgs);
			InvokeMethod("DoGet", result, path, namedArgs);

			CustomDetails_Load(result);

			InvokeMethod("DoAfterGet", result, path, namedArgs);

			return result;
		}

		/// <summary>
		/// Este método não deve ser usado diretamente por projetos que herdam de um poObjectLogicData. Ele fornece a implementação do método sGetInstance (executado em tempo de execução), usado para recuperar uma instância de um objeto de dados.
		/// </summary>
		/// <param name="path">Um objeto de path, ou uma especialização deste.</param>
		/// <returns>Uma instância do tipo T.</returns>
		[poObjectMethod("GetInstance", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected T sGetInstance(poDataObjectsGetPath path)
		{
			return sGetCore(path);
		}

		[poObjectMethod("Get", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected poDataObjectsStorage sGet(poDataObjectsGetPath path)
		{
			return sGetCore(path).Storage;
		}
		#endregion

		#region csGetDataSet

		/// <summary>
		/// Este método não deve ser usado diretamente por projetos que herdam de um poObjectLogicData. Ele fornece a implementação do método cGetDataSet (executado no cliente) e sGetDataSet (executado no servidor). Eles são usados para obter dados e retornar uma instância de DataSet.
		/// </summary>
		/// <param name="path">Um objeto de path, ou uma especialização deste.</param>
		/// <returns>Uma instância de um objeto de dados.</returns>
		[poObjectMethod("GetDataSet", poObjectMethodKind.Both)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual DataSet csGetDataSet(poDataObjectsGetPath path)
		{
			var result = new DataSet("Data");

			T collection = default(T);
			if (AppContext.IsServer)
				collection = sGetCore(path);
			else
				collection = cGetInstance(path);

			result.Tables.Add(poDataObjectsCollection.CollectionToDataTable(collection, csDoGetDataSet_ManualProcessTable(path)));

			InvokeMethod("DoGetDataSetProcess", result, path);            
			result.AcceptChanges();

			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual Action<DataTable, poDataObjectsCollection, List<PropertyInfo>> csDoGetDataSet_ManualProcessTable(poDataObjectsGetPath path)
		{
			return null;
		}

		[poObjectMethod("DoGetDataSetProcess", poObjectMethodKind.Both)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void csDoGetDataSetProcess(DataSet data, poDataObjectsGetPath path)
		{ }
		#endregion

		#region sDoGet/cDoGet (atuais)

		/// <summary>
		/// Este método é a implementação padrão do evento BeforeGet (executado no servidor), que serve para executar alguma ação antes de obter os dados. Por padrão este não faz nada. Para adicionar operações personalizadas crie um método com o modificador virtual e execute o código em questão.
		/// O servidor chama depois desse evento a camada responsável por trazer os dados da base.
		/// </summary>
		/// <param name="col">A coleção de dados para servir como contexto da chamada. Geralmente ela será preenchida durante a execução do método DoGetData.</param>
		/// <param name="path">O objeto path com informações adicionais para interferir na forma de como deve ser feita a obtenção de dados. Ele será preenchido pelo código que chama esse método através do método GetPath.</param>
		[poObjectMethod("DoBeforeGet", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoBeforeGet(T col, poDataObjectsGetPath path, Dictionary<string, object> namedArgs)
		{ }

		/// <summary>
		/// Este método é a implementação padrão do evento AfterGet (executado no servidor), que serve para executar alguma ação depois que algum código o cliente executa para criar os dados. Por padrão este não faz nada. Para adicionar operações personalizadas crie um método com o modificador virtual e execute o código em questão.
		/// O servidor executa qualquer código para obter dados antes de chamar esse método (executado no servidor).
		/// </summary>
		/// <param name="col">A coleção de dados para servir como contexto da chamada. Geralmente ela será preenchida durante a execução do método DoGetData.</param>
		/// <param name="path">O objeto path com informações adicionais para interferir na forma de como deve ser feita a obtenção de dados. Ele será preenchido pelo código que chama esse método através do método GetPath.</param>
		[poObjectMethod("DoAfterGet", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoAfterGet(T col, poDataObjectsGetPath path, Dictionary<string, object> namedArgs)
		{ }

		/// <summary>
		/// Este método é a implementação padrão do evento Get (executado no servidor), onde se obtêm os dados do banco de dados. Por padrão ele traz todos os dados. Para preencher a coleção de dados com queries próprias, realize override deste método e execute o código em questão.
		/// </summary>
		/// <param name="col">A coleção de dados onde eles serão carregados. O programador deve fazer a ação de carregar.</param>
		/// <param name="path">O objeto path com informações adicionais para interferir na forma de como deve ser feita a obtenção de dados. Ele será preenchido pelo código que chama esse método através do método GetPath.</param>
		[poObjectMethod("DoGet", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoGet(T col, poDataObjectsGetPath path, Dictionary<string, object> namedArgs)
		{ 
            poDataObjectsDb.Fill(col, path);
		}
		#endregion

		#region sSave/sSaveInstance

		/// <summary>
		/// Este método não deve ser usado diretamente por projetos que herdam de um poObjectLogicData. Ele fornece a implementação do método sSaveInstance (executado no servidor). Ele é usado para mesclar os dados de uma instância existente com a informada nos parâmetros.
		/// </summary>
		/// <param name="collection">Uma instância do objeto de dados com as informações que se deseja mesclar.</param>
		/// <param name="path">Um objeto de path, ou uma especialização deste. Ele é repassado pelo código que chamou com valores padrão/específicos.</param>
		/// <returns>Um objeto de log para determinar eventuais problemas de salvar os dados. Caso a propriedade Errors seja maior que zero, houve erros no salvamento. Eles são detalhados na propriedade Errors.</returns>
		[poObjectMethod("SaveInstance", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected poActionLogger sSaveInstance(T collection, poDataObjectsSavePath path)
		{
			var result = InvokeMethod<poActionLogger>("SaveTransactionalInstance", collection, path);
            result.Merge(InvokeMethod<poActionLogger>("DoAfterSaveTransaction", collection.Storage, path));
            result.Merge(InvokeMethod<poActionLogger>("DoAfterSaveTransactionInstance", collection, path));

			return result;
		}

		/// <summary>
		/// Este método não deve ser usado diretamente por projetos que herdam de um poObjectLogicData. Ele fornece a implementação do método sSave (executado no servidor). Ele é usado para mesclar os dados da instância atual com a informada nos parâmetros.
		/// </summary>
		/// <param name="storage">Uma instância do objeto de dados com as informações que se deseja mesclar.</param>
		/// <param name="path">Um objeto de path, ou uma especialização deste. Ele é repassado pelo código que chamou com valores padrão/específicos.</param>
		/// <returns>Um objeto de log para determinar eventuais problemas de salvar os dados. Caso a propriedade Errors seja maior que zero, houve erros no salvamento. Eles são detalhados na propriedade Errors.</returns>
		[poObjectMethod("Save", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected poActionLogger sSave(poDataObjectsStorage storage, poDataObjectsSavePath path)
		{
			var result = InvokeMethod<poActionLogger>("SaveTransactional", storage, path);
            result.Merge(InvokeMethod<poActionLogger>("DoAfterSaveTransaction", storage, path));

            var arg = result.ExtendedProperties;
            if (arg != null && arg.ContainsKey("{DE58863A-8441-4511-8515-CB3DE177F9D0}"))
                result.Merge(InvokeMethod<poActionLogger>("DoAfterSaveTransactionInstance", arg["{DE58863A-8441-4511-8515-CB3DE177F9D0}"], path));

			return result;
		}

        [poObjectMethod("DoAfterSaveTransaction", poObjectMethodKind.Server)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual poActionLogger sDoAfterSaveTransaction(poDataObjectsStorage storage, ref poDataObjectsSavePath path)
        {
            return new poActionLogger();
        }

        [poObjectMethod("DoAfterSaveTransactionInstance", poObjectMethodKind.Server)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual poActionLogger sDoAfterSaveTransactionInstance(T colletion, ref poDataObjectsSavePath path)
        {
            return new poActionLogger();
        }

		[poObjectMethod("SaveTransactional", poObjectMethodKind.Server, true)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected poActionLogger sSaveTransactional(poDataObjectsStorage storage, poDataObjectsSavePath path)
		{
			var dueCollection = poDataObjectsFactory.Create<T>(AppContext, storage);
			poActionLogger result = SaveProcess(dueCollection, path);

			storage.Data = dueCollection.Storage.Data;
			storage.ExtendedProperties = dueCollection.Storage.ExtendedProperties;

            if (result.ExtendedProperties != null)
                result.ExtendedProperties.Add("{DE58863A-8441-4511-8515-CB3DE177F9D0}", dueCollection);

			return result;
		}

		[poObjectMethod("SaveTransactionalInstance", poObjectMethodKind.Server, true)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected poActionLogger sSaveTransactionalInstance(T collection, poDataObjectsSavePath path)
		{
			return SaveProcess(collection, path);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private poActionLogger SaveProcess(T collection, poDataObjectsSavePath path)
		{
			if (poSys.IsNull(path))
				path = this.InvokeMethod<poDataObjectsSavePath>("SavePath");

			// Criando os named arguments
			var namedArgs = new Dictionary<string, object>(); // Dictionary<string, object> ou var
			var actionLogger = new poActionLogger();

			// Servidor
			InvokeMethod("DoSaveFixData", collection, path, namedArgs, actionLogger);
			InvokeMethod("DoClientServerSaveValidations", collection, path, namedArgs, actionLogger);
			InvokeMethod("DoSaveValidations", collection, path, namedArgs, actionLogger);

			// Se tiver erros atuais, lança o erro aqui. Isso faz com que as validações não executem código server code desnecessário.
			if (actionLogger.HasErrors())
				actionLogger.Validate();

			InvokeMethod("DoBeforeSave", collection, path, namedArgs, actionLogger);

            CustomDetails_Save(collection, DataRowState.Deleted);
			InvokeMethod("DoSave", collection, path, namedArgs, actionLogger);
            CustomDetails_Save(collection, DataRowState.Modified);
            CustomDetails_Save(collection, DataRowState.Added);

			InvokeMethod("DoAfterSave", collection, namedArgs, actionLogger);

			InvokeMethod("DoWriteLog", collection, namedArgs);

			if (actionLogger.HasErrors())
				actionLogger.Validate();

			// Varre a coleção de dados para buscar dados inválidos que não puderam ser verificados por métodos pois a estrutura é indefinida em tempo de execução - classes dinâmicas
			WalkTreeCheckRules(collection, actionLogger);

			return actionLogger;
		}
		#endregion

		#region CustomDetalhesManager

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal protected void CustomDetails_Save(poDataObjectsCollection col, DataRowState dataRowState)
        {
            if (this._CustomDetails == null || this._CustomDetails.Count == 0)
                return;

            var dataSet = col.Storage.Data;            

            foreach (var item in this._CustomDetails.OrderBy(p => p.Order))
            {
                if (dataSet.Tables.IndexOf(item.ParentTable) >= 0 && dataSet.Tables.IndexOf(item.DetailTable) >= 0)
                {
                    var pKeys = dataSet.Tables[item.DetailTable].PrimaryKey;
                    var dtChanges = dataSet.Tables[item.DetailTable].GetChanges(dataRowState);

                    if (dtChanges != null && dtChanges.Rows.Count > 0)
                    {
                        if (dataRowState == DataRowState.Deleted)
                        {
                            foreach (DataRow row in dtChanges.Rows)
                            {
                                var deleteTbl = new poDeleteQuery(item.DetailTable);
                                foreach (var field in pKeys)
                                {
                                    var data = row[field.ColumnName, DataRowVersion.Original];
                                    deleteTbl.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(field.ColumnName.ToUpper()), deleteTbl.ParameterValue(data), CompareOperator.Equal));
                                }

                                if (deleteTbl.WhereClause.Terms.Count > 0)
                                    AppContext.Db.SqlOmExecuteNonQuery(deleteTbl);
                            }
                        }
                        else if (dataRowState == DataRowState.Added)
                        {
                            foreach (DataRow row in dtChanges.Rows)
                            {
                                var insertTbl = new poInsertQuery(item.DetailTable);
                                foreach (DataColumn column in dtChanges.Columns)
                                {
                                    if (!poSys.IsNull(row[column]))
                                    {
                                        insertTbl.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), insertTbl.ParameterValue(row[column])));
                                    }
                                }

                                if (insertTbl.Terms.Count > 0)
                                    AppContext.Db.SqlOmExecuteNonQuery(insertTbl);
                            }
                        }
                        else if (dataRowState == DataRowState.Modified)
                        {
                            foreach (DataRow row in dtChanges.Rows)
                            {
                                var updateTbl = new poUpdateQuery(item.DetailTable);
                                foreach (var field in pKeys)
                                {
                                    var data = row[field.ColumnName, DataRowVersion.Original];
                                    updateTbl.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(field.ColumnName.ToUpper()), updateTbl.ParameterValue(data), CompareOperator.Equal));
                                }

                                foreach (DataColumn column in dtChanges.Columns)
                                {
                                    if (!poSys.IsEquals(row[column], row[column, DataRowVersion.Original]))
                                    {
                                        if (poSys.IsNull(row[column]))
                                        {
                                            updateTbl.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), SqlExpression.Null()));
                                        }
                                        else
                                        {
                                            updateTbl.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), updateTbl.ParameterValue(row[column])));
                                        }
                                    }
                                }

                                if (updateTbl.WhereClause.Terms.Count > 0 && updateTbl.Terms.Count > 0)
                                    AppContext.Db.SqlOmExecuteNonQuery(updateTbl);
                            }
                        } 
                    }
                }
            }
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal protected void CustomDetails_Load(poDataObjectsCollection col)
        {
            if (this._CustomDetails == null || this._CustomDetails.Count == 0)
                return;

            var dataSet = col.Storage.Data;           

            foreach (var item in this._CustomDetails.OrderBy(p => p.Order))
            {
                if (dataSet.Tables.IndexOf(item.ParentTable) >= 0)
                {
                    var codes = dataSet.Tables[item.ParentTable].AsEnumerable().Select(p => p[item.ParentField]).ToList();

                    var select = new poSelectQuery(item.DetailTable);
                    select.ReadUncommitted = true;
                    select.Args.TableName = item.DetailTable.ToUpper();
                    select.Columns.Add(new SelectColumn("*"));

                    if (codes != null && codes.Count == 1)
                        select.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(item.DetailField), select.ParameterValue(codes[0]), CompareOperator.Equal));
                    else if (codes != null && codes.Count > 1)
                        select.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Field(item.DetailField), SqlConstantCollection.FromList(codes)));
                    else
                        select.WherePhrase.Terms.Add(WhereTerm.Raw("0 = 1"));

                    AppContext.Db.SqlOmFillDataSet(dataSet, select);

                    var dt = dataSet.Tables[item.DetailTable];

                    // Primary key

                    string[] PKs = null;

                    poDbTableInfo dbInfo = this.AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(item.DetailTable);
                    if (dbInfo != null && !string.IsNullOrEmpty(dbInfo.DbTable.PKeyFields))
                    {
                        PKs = dbInfo.DbTable.PKeyFields.Split(';');
                    }
                    else if (dbInfo == null)
                    {
                        var dbCustomTable = poSys.GetCustomTable(this.AppContext, item.DetailTable);
                        if (dbCustomTable != null)
                        {
                            PKs = dbCustomTable.PKeyFields.Split(';');
                        }
                    }

                    if (PKs != null && PKs.Length > 0)
                    {
                        var list = new List<DataColumn>();
                        foreach (var key in PKs)
                        {
                            list.Add(dataSet.Tables[item.DetailTable].Columns[key.ToUpper()]);
                        }

                        dt.PrimaryKey = list.ToArray();
                    }

                    // Relationship

                    var relationName = (item.ParentTable + "_" + item.DetailTable + "_Rel").ToUpper();
                    dataSet.Relations.Add(new DataRelation(relationName,
                                                           dataSet.Tables[item.ParentTable].Columns[item.ParentField],
                                                           dt.Columns[item.DetailField]));
                }
            }
        }

		#endregion

		#region poObjectLogicData - Rules - Não Mexer

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void WalkTreeCheckRules(poDataObjectsCollection col, poActionLogger actionLogger)
		{
			poDataObjectsCollection.WalkTree(col, dataObject =>
			{
				foreach (var item in AppContext.GetService<IpoCustomization>().GetService<poCustomizationExtRulesSimple>().Get(dataObject.Owner.Structure.TableName).Rules.Items)
				{
					if (item is poExtRuleWarningIfEmtpy)
					{
						string fieldName = (item as poExtRuleWarningIfEmtpy).FieldName;
						if (dataObject.Owner.Structure.DbFields.ContainsKey(fieldName))
						{
							if (poSys.IsNull(dataObject.GetValue(dataObject.Owner.Structure.DbFields[fieldName].RefPropertyName)))
								actionLogger.Add(new poActionLoggerItem()
								{
									Kind = poActionLoggerItemKind.Warning,
									Message = string.Format("O campo {0} não foi preenchido.", dataObject.Owner.GetPropertyCaption(dataObject.Owner.Structure.DbFields[fieldName].RefPropertyName)),
									Singature = dataObject.GetSignature()
								});
						}
					}
				}
			});
		}
		#endregion

		#region cSave

		[poObjectMethod("DoClientServerSaveValidations", poObjectMethodKind.Both)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void csDoClientServerSaveValidations(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
		{
			poDataObjectsCollection.WalkTree(col, obj =>
			{
				var error = obj.CheckRules();
				if (!string.IsNullOrEmpty(error)) actionLogger.AddError(error, obj.GetSignature());
			});
		}

		[poObjectMethod("DoSaveFixData", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoSaveFixData(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
		{ }

		[poObjectMethod("DoSaveValidations", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoSaveValidations(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
		{ }

		[poObjectMethod("DoBeforeSave", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoBeforeSave(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
		{ }

		[poObjectMethod("DoSave", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoSave(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
		{ 
			poDataObjectsDb.Save(col, path);
		}

		[poObjectMethod("DoAfterSave", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoAfterSave(T col, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
		{ }

		[poObjectMethod("DoWriteLog", poObjectMethodKind.Server)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void sDoWriteLog(T col, Dictionary<string, object> namedArgs)
		{
			if (!LoggingIsEnabled)
				return;

			if (AppContext.GetService<poSystemParams>().DataChangesLogMode != 0)
			{
				var dict = poSchemaManager.Instance.GetOrDefault<poSchemaDbTableInfoAttribute, poDbTableInfo>(col.Structure.Domain, col.Structure.RegisteredTableName, this.AppContext);
				if (dict != null && !string.IsNullOrEmpty(dict.Caption))
					WriteLog(col.Structure.TableName, dict.Caption, col.Storage.Data.Tables[col.Structure.TableName], col.Storage.Data);
				else
					WriteLog(col.Structure.TableName, col.Structure.TableName, col.Storage.Data.Tables[col.Structure.TableName], col.Storage.Data);
			}
		}
		#endregion

		#region cGet

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		T cGetCore(poDataObjectsGetPath path)
		{
			if (poSys.IsNull(path))
				path = this.InvokeMethod<poDataObjectsGetPath>("GetPath");

			T result = poDataObjectsFactory.Create<T>(this.AppContext);

			// Criando os named arguments
			var namedArgs = new Dictionary<string, object>(); // Dictionary<string, object> ou var

			// Cliente
			InvokeMethod("DoBeforeGet", result, path, namedArgs);
			InvokeMethod("DoGet", result, path, namedArgs);
			InvokeMethod("DoAfterGet", result, path, namedArgs);

			return result;
		}

		/// <summary>
		/// Este método não deve ser usado diretamente por projetos que herdam de um poObjectLogicData. Ele fornece a implementação do método cGetInstance (executado no cliente). Ele é usado para invocar o método sGetInstance no servidor, que vai obter uma instância do objeto proprietário da lógica.
		/// </summary>
		/// <param name="path">Um objeto de path, ou uma especialização deste.</param>
		/// <returns>Uma instância do objeto proprietário da lógica.</returns>
		[poObjectMethod("GetInstance", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected T cGetInstance(poDataObjectsGetPath path)
		{
			return cGetCore(path);
		}

		[poObjectMethod("Get", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected poDataObjectsStorage cGet(poDataObjectsGetPath path)
		{
			return cGetCore(path).Storage;
		}

		[poObjectMethod("DoBeforeGet", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void cDoBeforeGet(T col, poDataObjectsGetPath path, Dictionary<string, object> namedArgs)
		{ }

		[poObjectMethod("DoAfterGet", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void cDoAfterGet(T col, poDataObjectsGetPath path, Dictionary<string, object> namedArgs)
		{ }

		[poObjectMethod("DoGet", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void cDoGet(T col, poDataObjectsGetPath path, Dictionary<string, object> namedArgs)
		{
			using (var obj = CreateLogicalObjectProxy())
				col.Storage.Merge(obj.InvokeMethod<poDataObjectsStorage>("Get", path), true);
		}
		#endregion

		#region cSave

		[poObjectMethod("SaveInstance", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected poActionLogger cSaveInstance(T collection, poDataObjectsSavePath path)
		{
			return cSaveCore(collection, path);
		}

		[poObjectMethod("Save", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected poActionLogger cSave(poDataObjectsStorage storage, poDataObjectsSavePath path)
		{
			T collection = poDataObjectsFactory.Create<T>(this.AppContext, storage);
			return cSaveCore(collection, path);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		poActionLogger cSaveCore(T collection, poDataObjectsSavePath path)
		{
			if (poSys.IsNull(path))
				path = this.InvokeMethod<poDataObjectsSavePath>("SavePath");

			poActionLogger result = new poActionLogger();

			// Criando os named arguments
			var namedArgs = new Dictionary<string, object>(); // Dictionary<string, object> ou var

			// Cliente
			InvokeMethod("DoSaveFixData", collection, path, namedArgs);
			InvokeMethod("DoClientServerSaveValidations", collection, path, namedArgs, result);
			InvokeMethod("DoSaveValidations", collection, path, namedArgs, result);

			if (result.HasErrors())
				result.Validate();

			InvokeMethod("DoBeforeSave", collection, path, namedArgs);
			result = InvokeMethod<poActionLogger>("DoSave", collection, path, namedArgs);
			InvokeMethod("DoAfterSave", collection, namedArgs);

			return result;
		}

		[poObjectMethod("DoSaveFixData", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void cDoSaveFixData(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs)
		{ }

		[poObjectMethod("DoSaveValidations", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void cDoSaveValidations(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
		{ }

		[poObjectMethod("DoBeforeSave", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void cDoBeforeSave(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs)
		{ }

		[poObjectMethod("DoAfterSave", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void cDoAfterSave(T col, Dictionary<string, object> namedArgs)
		{
			ClearRelatedCacheKeys();
		}

		[poObjectMethod("ClearCache", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void cClearCache()
		{
			ClearRelatedCacheKeys();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void ClearRelatedCacheKeys()
		{
			if (!string.IsNullOrEmpty(CacheKey))
				poMessageBrokerManager.FireMessage("Fenvovia.DataChange", CacheKey);

			foreach (var key in RelatedCacheKeys)
				poMessageBrokerManager.FireMessage("Fenvovia.DataChange", key);
		}

		[poObjectMethod("DoSave", poObjectMethodKind.Client)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual poActionLogger cDoSave(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs)
		{
			using (var obj = CreateLogicalObjectProxy())
				return obj.InvokeMethod<poActionLogger>("Save", col.Storage, path);
		}
		#endregion

		#region csExternalDataFix

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[poObjectMethod("ExternalDataFix", poObjectMethodKind.Both)]
		protected virtual void csExternalDataFix(T collection, List<Enum> flags, Dictionary<string, object> namedArgs)
		{ }
		#endregion

        #region Deleção de dados com cascade

        [poObjectMethod("DeleteCascadeData", poObjectMethodKind.Server, true)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void sDeleteCascadeData(poCascadeJobArgs args)
        {
            this.AppContext.Db.DeleteCascadeData(args);
        }
        #endregion

        #region Propriedades

        #region IpoLogicWorkflows

        /// <summary>
        /// Obtém uma referência para uma lista de ações de fluxo de trabalho disponíveis neste objeto.
        /// </summary>
        public List<IpoLogicWorkflow> WorkflowActions
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return workflowActions;
			}
		}
		List<IpoLogicWorkflow> workflowActions;
        #endregion

        #endregion
    }
}
