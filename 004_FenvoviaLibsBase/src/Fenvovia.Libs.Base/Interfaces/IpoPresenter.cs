/*
 * Identifies a presenter by its schema domain and schema name strings.
 */
namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoPresenter
    {
        string SchemaDomain { get; }
        string SchemaName { get; }
    }
}
