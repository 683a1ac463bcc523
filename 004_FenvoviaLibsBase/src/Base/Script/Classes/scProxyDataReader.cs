/*
 * Reads a SQL query's results one packet at a time and exposes the current row by column name or
 * by position. Init supplies the app context, query text, shared argument object and packet size.
 * While State is Open, the first HasRows or Read call runs a one-row probe that moves State to
 * Read or Closed. Read then pages by changing FromPos and MaxRows on the shared arguments, and
 * copies each row into _RowData, which the indexers, GetValue and ColumnsCount read.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Dynamic;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq.Expressions;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script.Classes
{
    /// <summary>
    /// Системный класс для работы сложными запросами
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class scProxyDataReader: IDisposable 
	{
		private IpoAppContext _AppContext;
		private DataTable _ResultsPacket;
		private string _SQLText;
		private poDbCommandArgs _DbCommandArgs;
		private int _PacketSize;
		private bool? _HasRows;
		private int _Pos;
		private Dictionary<string, object> _RowData;
        
        internal scProxyDataReader()
        {
			// _Pos starts at -1 so that the first Read's increment lands on row 0.
			_PacketSize = 1000;
			_Pos = -1;
			_RowData = new Dictionary<string, object>();
        }

		public void Init(IpoAppContext appContext, string text, poDbCommandArgs args, int packetSize)
		{
			_AppContext = appContext;
			_SQLText = text;
			_DbCommandArgs = args;
			_PacketSize = packetSize;
		}

		public void Dispose()
		{
			_AppContext = null;
		}

		public bool HasRows {
			get {
				checkCreateCursor();
				return _HasRows.Value;
			}
		}

		public bool Read() {
			return serverRead();
		}

		private void checkCreateCursor()
		{
			// The probe runs at most once, because State is never set back to Open. A failure is
			// swallowed and leaves State at Error, so a later Read throws.
			if (State == scServerDataReaderState.Open) {
				try {
					_DbCommandArgs.FromPos = 0;
					_DbCommandArgs.MaxRows = 1;
                    var data = _AppContext.Db.ExecuteResultSet(_SQLText, _DbCommandArgs);                    
                    DataTable resultsPacket = data.Tables[0];
                    _HasRows = resultsPacket.Rows.Count > 0;

					if (resultsPacket.Rows.Count > 0)
						State = scServerDataReaderState.Read;
					else
						State = scServerDataReaderState.Closed;					
				}
				catch
				{
					State = scServerDataReaderState.Error;
				}
			
			}
		}

		private bool serverRead() 
		{
			checkCreateCursor();

			bool firstCalled = false;
			if (State == scServerDataReaderState.Closed)
				return false;
			if (State != scServerDataReaderState.Read)
				throw new Exception("Invalid DataReader State");
			// Cleared before fetching, so after the reader closes, ColumnsCount is 0.
			_RowData.Clear();
			try {
				if (_ResultsPacket == null) {
					firstCalled = true;
					_DbCommandArgs.FromPos = 0;
					_DbCommandArgs.MaxRows = _PacketSize;
                    var data = _AppContext.Db.ExecuteResultSet(_SQLText, _DbCommandArgs);                    
                    _ResultsPacket = data.Tables[0];

				}
				_Pos++;
				// The first call skips this check because it has just loaded a packet. With a
				// packet size of 1000, the increment after row 999 gives 1000, so FromPos moves
				// from 0 to 1000 and _Pos resets to 0.
				if (!firstCalled && _Pos >= _ResultsPacket.Rows.Count) {
					_DbCommandArgs.FromPos += _PacketSize;
					_DbCommandArgs.MaxRows = _PacketSize;                    
                    var data = _AppContext.Db.ExecuteResultSet(_SQLText, _DbCommandArgs);                    
                    _ResultsPacket = data.Tables[0];

					_Pos = 0;
				}
				
				// An empty packet closes the reader. A short last packet, such as 250 rows, ends
				// with one more query at FromPos 1000.
				if (_Pos < _ResultsPacket.Rows.Count) {
					foreach (DataColumn col in _ResultsPacket.Columns) 
					{
						// Keys are upper-cased, so the name lookups accept column names in any
						// case.
						_RowData[col.ColumnName.ToUpper()] = _ResultsPacket.Rows[_Pos][col.ColumnName.ToUpper()];
					}
					return true;
				} else {					
					State = scServerDataReaderState.Closed;
					return false;
				}
			} catch {
				// Marks the reader as failed and rethrows, so later Read calls hit the
				// invalid-state exception.
				State = scServerDataReaderState.Error;
				throw;
			}
		}
        
        private scServerDataReaderState _State;

		public scServerDataReaderState State
		{
			get { return _State; }
			private set { _State = value; }
		}

		public object this[int index] {
			get {
				return _RowData[_RowData.Keys.ToArray()[index]];
			}
		}

		public object this[string columnName] {
			get {
				return _RowData[columnName.ToUpper()];
			}
		}

		public object GetValue(string columnName) {
			return _RowData[columnName.ToUpper()];
		}


		public object GetValue(int index) {
			return _RowData[_RowData.Keys.ToArray()[index]];
		}

		public int ColumnsCount {
			get {				
				return _RowData.Keys.Count;
			}
		}
	}
}
