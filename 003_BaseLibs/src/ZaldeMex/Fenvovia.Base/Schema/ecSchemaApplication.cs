/*
 * Registers the ZaldeMex schema application for the Global scope. Its Init runs the base setup
 * first, then sets the names, domain, database and app versions, the login method and the handlers
 * run before and after a database sync.
 */
namespace ZaldeMex.Libs.Base.Schema
{
	[Fenvovia.Libs.Base.Schema.poSchemaApplication("Global", "ZaldeMex")]
	public class ecSchemaApplication : EvriVex.Libs.Base.Schema.acSchemaApplication
	{
		override protected void Init()
		{
			base.Init();

			this.Name = "ZaldeMex";
			this.AliasName = "ZaldeMex";
			this.DomainKey = "ZaldeMex";
			this.DomainName = "ZaldeMex";
			this.DbVersion = 616;
			this.MajorVersion = 1;
			this.MinorVersion = 1;

			this.Domains.Add("ZaldeMex");

			this.LoginMethod = "ZaldeMex;Session;Login";
			this.AfterSyncDatabase = "ZaldeMex;DatabaseSync;AfterSyncDatabase";
			this.BeforeSyncDatabase = "ZaldeMex;DatabaseSync;BeforeSyncDatabase";

			this.HtmlSchema = "ZaldeMex";

			this.DomainLevel = 1;
		}
	}
}
