/*
 * Describes named workflows, each holding a string-to-string map of methods, and a provider that
 * lists them.
 */
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoLogicWorkflow
    {
        string Name { get; set; } 
        Dictionary<string,string> Methods { get; set; }
    }

    public interface IpoLogicWorkflows
    {
        List<IpoLogicWorkflow> WorkflowActions { get; } 
    }
}
