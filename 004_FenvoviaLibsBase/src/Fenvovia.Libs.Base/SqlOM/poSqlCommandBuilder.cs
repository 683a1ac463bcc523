using Reeb.SqlOM.Render;

namespace Fenvovia.Libs.Base.SqlOM
{
    /// <summary>
    /// Renders queries with the base dialect of the SqlOM renderer; base of the per-provider command builders.
    /// poMergeQuery.Validate checks a MERGE against the rules of the builder it is rendered with.
    /// </summary>
    public class poSqlCommandBuilder : SqlOmRenderer
    {
    }

    /// <summary>
    /// SQL Server: select top N, [name] identifiers, N'...' texts, with (nolock) when reading uncommitted.
    /// </summary>
    public class poMssqlSqlCommandBuilder : poSqlCommandBuilder
    {
    }
}
