using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fenvovia.Libs.Base.Interfaces
{
    /// <summary>
    /// Given name and value data, creates a command argument for sql requests.
    /// </summary>
    [Serializable]
    public class poDbCommandArg
    {
        /// <summary>
        /// Creates a command arg with the given parameters value.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        public poDbCommandArg(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Gets or sets the command parameter name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the command's value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Returns the string representation of the parameter.
        /// </summary>
        /// <returns>The parameter string representation.</returns>
        public override string ToString()
        {
            // Values that poSys.IsNull treats as null print as the bare word null, without quotes.
            string valueString = "null";
            if (!poSys.IsNull(Value))
            {
                valueString = Value.ToString();
                // Only string and DateTime values are wrapped in quotes. For example, Id = 5
                // renders as "Id= 5" and Name = "abc" renders as "Name= 'abc'".
                if (Value.GetType() == typeof(string) || Value.GetType() == typeof(DateTime))
                    valueString = "'" + Value.ToString() + "'";
            }
            return Name + "= " + valueString;
        }
    }

    /// <summary>
    /// Given a collection of name and value arguments, generates a command structure for SQL requests.
    /// </summary>
    [Serializable]
    public class poDbCommandArgs : List<poDbCommandArg>
    {
        /// <summary>
        /// Creates an empty collection of command arguments.
        /// </summary>
        public poDbCommandArgs()
        {
            TableName = "Table";
            MaxRows = -1;
            FromPos = 0;
            EnforceConstraints = true;
            CommandType = poDbCommandType.Text;
            DataReaderCommandBehavior = CommandBehavior.CloseConnection;
            CommandTimeout = -1;
        }

        /// <summary>
        /// Constructs a single argument collection.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        public poDbCommandArgs(string name, object value) : this()
        {
            // Chaining to this() applies the same defaults as the empty constructor before the
            // argument is added.
            Add(name, value);
        }

        /// <summary>
        /// Creates a collection of command parameter arguments.
        /// </summary>
        /// <param name="names">A string with the names of the parameters to be used on the request.</param>
        /// <param name="values">An array with the values to be used on the request.</param>
        public poDbCommandArgs(string[] names, object[] values) : this()
        {
            // The loop is driven by names. Fewer values than names throws
            // IndexOutOfRangeException, and extra values are ignored.
            for (int i = 0; i < names.Length; i++)
                Add(names[i], values[i]);
        }

        /// <summary>
        /// Gets or sets the maximum amount of rows that will be return by the request.
        /// </summary>
        public int MaxRows { get; set; }

        /// <summary>
        /// Gets or sets the position that the request will begin ot show the rows from.
        /// </summary>
        public int FromPos { get; set; }

        /// <summary>
        /// Gets or sets the name of the table that will be queryied in the request.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the request will only return the table schema.
        /// </summary>
        public bool SchemaOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the request should follow
        /// the database contraints (including foreign key, not null and primary key restrictions) 
        /// when performing the operations or not.
        /// </summary>
        public bool EnforceConstraints { get; set; }

        /// <summary>
        /// Gets or sets the ADO.Net behavior of the data reader used to load query data.
        /// </summary>
        /// <remarks>By default, the behavior CloseConnection is set by default.</remarks>
        public CommandBehavior DataReaderCommandBehavior { get; set; }

        /// <summary>
        /// Gets or sets the command execution timeout.
        /// </summary>
        /// <remarks>The command timeout must be a positive integer value representing the amount of seconds.</remarks>
        public int CommandTimeout { get; set; }

        /// <summary>
        /// Gets or sets a value used internally to identify the client side request.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ClientSide { get; set; }

        /// <summary>
        /// Adds a new command parameter to the collection of arguments.
        /// </summary>
        /// <param name="name">The parameter name to add.</param>
        /// <param name="value">The parameter value to add.</param>
        public void Add(string name, object value)
        {
            this.Add(new poDbCommandArg(name, value));
        }

        /// <summary>
        /// Adds a new <see cref="poDbCommandArg"/> to the collection using the given
        /// value and generating a unique name for the parameter.
        /// </summary>
        public string AddValue(object value)
        {
            // The generated name is returned so the caller can place the same "@" placeholder into
            // the SQL text.
            var name = "@" + poSys.UniqueString10();
            this.Add(new poDbCommandArg(name, value));
            return name;
        }

        /// <summary>
        /// Gets a <see cref="poDbCommandArg"/> by name or adds one if it does not exists in the collection.
        /// </summary>
        public object this[string name]
        {
            get
            {
                // Lookup is an ordinal, case-sensitive match on Name that returns the first hit.
                // Unlike the setter, the getter throws InvalidOperationException when no argument
                // has that name.
                return this.First(p => p.Name == name);
            }
            set
            {
                // Setting an unknown name appends a new argument, and setting a known name
                // overwrites only the first match, so the collection never gains a duplicate
                // through this indexer.
                var item = this.FirstOrDefault(p => p.Name == name);
                if (item == null)
                    Add(name, value);
                else
                    item.Value = value;
            }
        }

        /// <summary>
        /// Merges the given command arguments with the current <see cref="poDbCommandArg"/> list.
        /// </summary>
        /// <param name="args">The command arguments to be merged with the current.</param>
        public void Merge(poDbCommandArgs args)
        {
            foreach (var item in args)
            {
                // Names are compared ordinally and case-sensitively. A match takes the incoming
                // value, and anything else is appended after the existing arguments.
                var current = this.FirstOrDefault(p => p.Name == item.Name);
                if (current == null)
                    Add(item.Name, item.Value);
                else
                    current.Value = item.Value;
            }
        }

        /// <summary>
        /// Gets a copy of the current <see cref="poDbCommandArgs"/> object.
        /// </summary>
        public poDbCommandArgs Clone()
        {
            // Merge copies only the list items, so every property declared on this class must be
            // listed here or the clone gets the constructor defaults instead.
            var result = new poDbCommandArgs
            {
                MaxRows = MaxRows,
                FromPos = FromPos,
                TableName = TableName,
                SchemaOnly = SchemaOnly,
                EnforceConstraints = EnforceConstraints,
                CommandTimeout = CommandTimeout,
                CommandType = CommandType,
                DataReaderCommandBehavior = DataReaderCommandBehavior,
                ClientSide = ClientSide
            };
            // Merge builds new poDbCommandArg objects, so changing a clone's argument leaves the
            // source untouched, although the Value objects are shared by reference. Duplicate
            // names collapse: with two "@a" entries holding 1 and 2, the clone has one "@a"
            // holding 2.
            result.Merge(this);
            return result;
        }

        /// <summary>
        /// Returns a string representation of the command parameters.
        /// </summary>
        public string GetParametersString()
        {
            var tmp = this.Select(p => p.ToString()).ToList();
            // An empty collection yields an empty string.
            return string.Join(", ", tmp);
        }

        /// <summary>
        /// Gets or sets the kind of command that this <see cref="poDbCommandArgs"/> will represent.
        /// </summary>
        /// <remarks>By default, this command represents a simple SQL statement.</remarks>
        public poDbCommandType CommandType { get; set; }
    }
}
