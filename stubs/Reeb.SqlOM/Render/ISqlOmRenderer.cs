// Stand-in for Reeb.SqlOM.Render (renderers of the Reeb.SqlOM object model, not served by any package):
// the renderer interface its callers use.
namespace Reeb.SqlOM.Render
{
    public interface ISqlOmRenderer
    {
        /// <summary>Format of date constants in the SQL text</summary>
        string DateFormat { get; set; }

        string RenderSelect(SelectQuery query);
        string RenderInsert(InsertQuery query);
        string RenderUpdate(UpdateQuery query);
        string RenderDelete(DeleteQuery query);
        string RenderUnion(SqlUnion union);
    }
}
