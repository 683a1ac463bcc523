/*
 * Named workflow action implementing IpoLogicWorkflow, holding a string-to-string Methods
 * dictionary that starts empty. Nothing here reads the dictionary.
 */
using Fenvovia.Libs.Base.Interfaces;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Logic
{
    public class poLogicWorkflowAction : IpoLogicWorkflow
    {
        public poLogicWorkflowAction()
        {
            Methods = new Dictionary<string, string>();
        }

        private string _Name;
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Uses the default case-sensitive string comparer, so keys differing only in case are
        /// distinct, and Add with an existing key throws.
        /// </summary>
        private Dictionary<string, string> _Methods;
        public Dictionary<string, string> Methods
        {
            get
            {
                return _Methods;
            }
            set
            {
                _Methods = value;
            }
        }
    }
}
