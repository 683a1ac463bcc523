/*
 * Reads or writes one XML file at a time, chosen by the file mode passed to the eight-argument
 * OpenFile. Write modes open a StreamWriter wrapped in an XmlWriter held in objXmlWriter, and Read
 * mode opens an XmlTextReader held in objXmlReader. The public wrappers forward to whichever of
 * the two is open and mostly do nothing when it is null. On any exception they call
 * CloseAndCleanUp and rethrow, so one failure closes the file and later calls become no-ops until
 * OpenFile runs again. The AddNode family funnels into AddNodesInternal, which picks a typed Write
 * method per value, and ReadNode turns an element subtree into nested scDictionary objects through
 * ConvertElementToDictionary.
 */
namespace Fenvovia.Libs.Base.Script.FileProviders
{
	using System.Collections.Generic;
	using System;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Xml;
	using System.Xml.Linq;

	/// <summary>
	/// Hidden from IntelliSense listings by EditorBrowsableState.Never, but still public and
	/// callable. It overrides the scFileProvider open, close and dispose members so callers can use
	/// it through the base type.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class scFileXmlProvider : scFileProvider
	{

		/// <summary>
		/// Set only by the write branch of the eight-argument OpenFile and nulled by
		/// CloseAndCleanUp. Write wrappers test it before each call, so writes after a close are
		/// skipped silently, except through WriteData, which throws.
		/// </summary>
		private XmlWriter objXmlWriter;
		/// <summary>
		/// Set only when OpenFile runs in Read mode. Read wrappers test it, and most return their
		/// default value when it is null; ReadString and ReadTextInternal throw instead.
		/// </summary>
		private XmlTextReader objXmlReader;
		/// <summary>
		/// Lets Dispose run its cleanup at most once. It is set in a finally block, so even a
		/// cleanup that threw counts as disposed.
		/// </summary>
		private bool bDisposed;

		////'-------------------------------------------------------------------
		//'
		////'       INITIALIZATION METHODS 
		//'
		////'-------------------------------------------------------------------

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public scFileXmlProvider()
		{
		}

		/// <summary>
		/// Forwards to the full overload with indentation on and with header, indent characters and
		/// newline characters left at the XmlWriterSettings defaults.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void OpenFile(string filePath, scFileMode? fileMode, bool? createDirectory, string encodingName)
		{

			this.OpenFile(filePath, fileMode, createDirectory, encodingName, null, true, null, null);

		}

		/// <summary>
		/// Forwards omitHeader and indentChars to the full overload, always with indentation on and
		/// the default newline characters.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void OpenFile(string filePath, scFileMode? fileMode, bool? createDirectory, string encodingName, bool? omitHeader, int? numIndentChars, string indentChars)
		{

			this.OpenFile(filePath, fileMode, createDirectory, encodingName, omitHeader, true, indentChars, null);

		}

		/// <summary>
		/// Resolves the mode and the encoding, then opens either a reader or a writer and stores it
		/// in the matching field. Nothing is returned, so callers learn of failure only through
		/// exceptions, which this method does not catch.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void OpenFile(string filePath, scFileMode? fileMode, bool? createDirectory, string encodingName, bool? omitHeader, bool? indented, string indentChars, string newLineChars)
		{

			//' validate on 18-FEB-2013
			StreamReader objReader;

			StreamWriter objWriter;
			// Ends up as Create, Overwrite, Append or Read; a null mode or any other value becomes
			// Overwrite.
			scFileMode eFileMode;

			if (fileMode.HasValue)
			{
				switch (fileMode.GetValueOrDefault())
				{
					case scFileMode.Create:

						// Create refuses an existing path and throws before any stream is opened,
						// leaving both fields unchanged.
						if (File.Exists(filePath))
						{

							throw new ApplicationException("File already exists.");
						}
						// Else
						eFileMode = scFileMode.Create;
						break;
					case scFileMode.Overwrite:
						eFileMode = scFileMode.Overwrite;
						break;
					case scFileMode.Append:
						eFileMode = scFileMode.Append;
						break;
					case scFileMode.Read:
						eFileMode = scFileMode.Read;
						break;
					default:
						// Unlisted enum values fall back to Overwrite, which truncates an existing
						// file.
						eFileMode = scFileMode.Overwrite;
						break;
				}
			}
			else
			{
				eFileMode = scFileMode.Overwrite;
			}System.Text.Encoding objEncoding = null;

			//' set the encoding for the stream 
			if (encodingName != null)
			{

				// The match ignores case, so "UTF-8" and "utf-8" both land here.
				// UTF8Encoding(false) writes no byte order mark, whereas
				// Encoding.GetEncoding("utf-8") would. A spelling such as "utf8" goes to
				// GetEncoding instead.
				if (encodingName.ToLower() == "utf-8")
				{
					objEncoding = new UTF8Encoding(false);
				}
				else
				{
					// GetEncoding throws ArgumentException for an unknown name, and that exception
					// leaves OpenFile before any stream exists.
					objEncoding = System.Text.Encoding.GetEncoding(encodingName);
				}
			}
			else
			{

				// A null name means Encoding.Default, whose actual encoding depends on the runtime
				// the program runs on.
				objEncoding = System.Text.Encoding.Default;
			}

			//' create the settings object

			if (eFileMode == scFileMode.Read)
			{

				if (objEncoding != null)
				{
					// StreamReader still honours a byte order mark found in the file, even though
					// an encoding is given here.
					objReader = new StreamReader(filePath, objEncoding);
				}
				else
				{
					objReader = new StreamReader(filePath);
				}

				// XmlTextReader takes the StreamReader, and closing the XmlTextReader in
				// CloseAndCleanUp also closes the StreamReader.
				objXmlReader = new XmlTextReader(objReader);
				// With no resolver, external DTDs and entities named in the file are not fetched
				// while reading.
				objXmlReader.XmlResolver = null;

				//' exit the method here since the 
				return;

			}

			// A null createDirectory means true. The folder is everything before the last
			// backslash; for example, "C:\out\a.xml" gives "C:\out". The folder step is skipped
			// when the path has no backslash after its first character, such as a bare "a.xml" or
			// a path written only with forward slashes. CreateDirectory does nothing when the
			// folder already exists.
			bool bCreateDirectory = (createDirectory.HasValue ? createDirectory.Value : true);

			//' if the file doesn't exist, create it with a 
			if (!Directory.Exists(filePath) & bCreateDirectory & filePath.LastIndexOf('\\') > 0)
			{
				//' create the directory
				Directory.CreateDirectory(filePath.Remove(filePath.LastIndexOf('\\')));
			}

			//' create a stream object
			if (objEncoding != null)
			{
				// The second argument is true only for Append, so Create and Overwrite both start
				// an empty file. Create has already checked above that the file does not exist.
				objWriter = new StreamWriter(filePath, (eFileMode == scFileMode.Append), objEncoding);
			}
			else
			{
				objWriter = new StreamWriter(filePath, (eFileMode == scFileMode.Append));
			}

			//' set other parameters
			var objSettings = new XmlWriterSettings();

			//' indentation
			if (indented.HasValue)
			{
				// Indent is touched only when a value is given; null keeps the XmlWriterSettings
				// default of no indentation.
				if (indented.Value == true)
				{
					objSettings.Indent = true;
				}
				else
				{
					objSettings.Indent = false;
				}
			}

			//' Gets or sets the string to use for line breaks. The string to use for line breaks. The string can contain any combination of carriage return and line feed characters. The default is a carriage return followed by a line feed (\r\n).
			if (newLineChars != null)
			{
				objSettings.NewLineChars = newLineChars;
			}

			// An empty string is ignored here, so the default indent characters stay in force.
			if ((indentChars != null) && (indentChars.Length > 0))
			{
				objSettings.IndentChars = indentChars;
			}

			//' omit xml header
			if (omitHeader.HasValue)
			{
				// True suppresses the XML declaration; null keeps the settings default.
				objSettings.OmitXmlDeclaration = omitHeader.Value;
			}

			//' when true, calling the Dispose() method would close the underlying stream, StreamReader, TextReader, StreamWriter etc. Default value is false.
			objSettings.CloseOutput = true;

			// With CloseOutput set above, closing this XmlWriter also closes objWriter. The local
			// objWriter is referenced nowhere else, so the XmlWriter owns the file handle from
			// this point.
			objXmlWriter = XmlWriter.Create(objWriter, objSettings);
		}

		//'-------------------------------------------------------------------
		//'
		//'       FILE CLOSE METHODS 
		//'
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void CloseFile()
		{

			//' validate on 18-FEB-2013
			this.CloseAndCleanUp();
		}

		/// <summary>
		/// Closes and nulls whichever field is open. Nulling makes repeat calls harmless and turns
		/// later wrapper calls into no-ops. CloseFile, Dispose and nearly every catch block in this
		/// class call it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void CloseAndCleanUp()
		{

			//' validate on 18-FEB-2013      
			if (objXmlWriter != null)
			{
				//'.Flush	-> called by Close, not needed here
				objXmlWriter.Close();
				//'.Dispose
				objXmlWriter.Dispose();
				// Nulled after closing so that a second CloseAndCleanUp, for example from an outer
				// catch block, does not close the writer twice.
				objXmlWriter = null;
			}

			if (objXmlReader != null)
			{
				objXmlReader.Close();
				objXmlReader.Dispose();

				// The reader is handled independently of the writer, so a provider holding both
				// has both released.
				objXmlReader = null;
			}
		}

		//'-------------------------------------------------------------------
		//'
		//'       DESTRUCTOR
		//'
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		~scFileXmlProvider()
		{
			// An exception escaping a finalizer would end the process, so anything Dispose throws
			// here is swallowed.
			try
			{
				this.Dispose();
			}
			catch
			{
			}
		}

		//'-------------------------------------------------------------------
		//'
		//'       IDISPOSABLE IMPLEMENTATION
		//'  
		//'       NOTE: Need to call Dispose() from inside the destructor
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Dispose()
		{

			// Repeat calls, including the one from the finalizer after an explicit Dispose, return
			// here without touching the streams.
			if (this.bDisposed)
			{
				return;
			}

			// SuppressFinalize runs only after cleanup succeeds. If cleanup throws, the finalizer
			// stays registered, but its Dispose call returns at once because bDisposed is set in
			// the finally block.
			try
			{
				//' close and clean up
				this.CloseAndCleanUp();

				//' recover some memory
				GC.SuppressFinalize(this);
			}
			catch (Exception objExp)
			{
				// The failure is handed to poSys.SilentException and not rethrown here.
				poSys.SilentException(objExp);
			}
			finally
			{
				//' validate on 18-FEB-2013
				bDisposed = true;
			}
		}

		//'-------------------------------------------------------------------
		//'
		//'       ADDITIVE METHODS
		//'
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteStartDocument()
		{
			// Every write wrapper below follows this shape: forward to the writer if it is open,
			// and on failure close everything and rethrow. Once a call fails, the file is closed
			// and later writes are skipped.
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Writes the XML declaration. XmlWriter throws InvalidOperationException if
					// anything has already been written, and that exception triggers the cleanup
					// below.
					objXmlWriter.WriteStartDocument();
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteStartDocument(bool standalone)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Adds standalone="yes" or standalone="no" to the declaration.
					objXmlWriter.WriteStartDocument(standalone);
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteEndDocument()
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Closes any elements still open, so a caller that forgot some end tags still
					// gets well-formed output.
					objXmlWriter.WriteEndDocument();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteStartElement(string name)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Each start must later be matched by WriteEndElement or WriteFullEndElement;
					// otherwise the missing tags are closed only by WriteEndDocument.
					objXmlWriter.WriteStartElement(name);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteElementString(string elemName, string elemValue)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Writes the start tag, the escaped text and the end tag in one call.
					objXmlWriter.WriteElementString(elemName, elemValue);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		//'-------------------------------------------------------------------
		//'
		//'       WRITE FULL ELEMENT STRING METHOD
		//'  
		//'       NOTE:   The WriteElementString() has been modified upstream to
		//'               no longer write self-closing tags. For example,
		//'               writing an empty string to the "ParentId" element as per
		//'                   .WriteElementString("ParentId", "")
		//'               translates to a self-closing "ParentId" tag as per
		//'                   <ParentId/>
		//'
		//'               since .NET Core 2.1, this no longer works. The issue can be
		//'               resolved by changing a flag in the project file to restore
		//'               the self-closing behavior. Obviously this is not reliable
		//'               since we cannot legislate the Publisher's site project files.
		//'
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteFullElementString(string elemName, string elemValue)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Writes the element in three steps so that the end tag is always explicit.
					// For example, ("ParentId", "") yields <ParentId></ParentId>.
					objXmlWriter.WriteStartElement(elemName);
					objXmlWriter.WriteString(elemValue);
					objXmlWriter.WriteFullEndElement();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteEndElement()
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// When the element has no content, this emits the self-closing form, for
					// example <Name />.
					objXmlWriter.WriteEndElement();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteFullEndElement()
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Always emits a separate end tag, even for an element with no content.
					objXmlWriter.WriteFullEndElement();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteStartAttribute(string name)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Must follow a start element before any content. The value is then given
					// through WriteString, and WriteEndAttribute closes it.
					objXmlWriter.WriteStartAttribute(name);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteAttributeString(string attrName, string attrValue)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Adds the attribute to the element opened last. XmlWriter throws if content
					// has already been written inside that element, and that failure closes the
					// file.
					objXmlWriter.WriteAttributeString(attrName, attrValue);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteAttributeString(string prefix, string localName, string ns, string value)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// The namespace overload; the writer may add an xmlns declaration for the
					// prefix if one is not already in scope.
					objXmlWriter.WriteAttributeString(prefix, localName, ns, value);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteEndAttribute()
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Closes an attribute started with WriteStartAttribute.
					objXmlWriter.WriteEndAttribute();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		//'-------------------------------------------------------------------
		//'
		//'       ADD NODE METHODS
		//'
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddNode(string parentNodeName, string nodeName, scDictionary attributes, object value, bool? padLeft, string paddingChar, int? totalLength)
		{

			//' add the node
			AddNodesInternal(parentNodeName, nodeName, new scDictionary[] { attributes }, new object[] { value }, null, null, null, new bool?[] { padLeft }, new string[] { paddingChar }, new int?[] { totalLength });
		}

		/// <summary>
		/// Wraps the single value in one-element arrays. decimalPlaces and decimalSeparator take
		/// effect only when the value's runtime type is double, float or decimal.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddDecimalNode(string parentNodeName, string nodeName, scDictionary attributes, object value, int? decimalPlaces, string decimalSeparator, bool? padLeft, string paddingChar, int? totalLength)
		{

			//' add the node
			AddNodesInternal(parentNodeName, nodeName, new scDictionary[] { attributes }, new object[] { value }, null, decimalPlaces, decimalSeparator, new bool?[] { padLeft }, new string[] { paddingChar }, new int?[] { totalLength });
		}

		/// <summary>
		/// Passes exactly what AddNode passes. The value's runtime type in AddNodesInternal decides
		/// how it is written, not the choice of method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddIntegerNode(string parentNodeName, string nodeName, scDictionary attributes, object value, bool? padLeft, string paddingChar, int? totalLength)
		{

			//' add the node
			AddNodesInternal(parentNodeName, nodeName, new scDictionary[] { attributes }, new object[] { value }, null, null, null, new bool?[] { padLeft }, new string[] { paddingChar }, new int?[] { totalLength });
		}

		/// <summary>
		/// dateFormatString takes effect only when the value is a DateTime; other types are written
		/// as AddNodesInternal decides.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddDateTimeNode(string parentNodeName, string nodeName, scDictionary attributes, object value, string dateFormatString, bool? padLeft, string paddingChar, int? totalLength)
		{

			//' add the node
			AddNodesInternal(parentNodeName, nodeName, new scDictionary[] { attributes }, new object[] { value }, dateFormatString, null, null, new bool?[] { padLeft }, new string[] { paddingChar }, new int?[] { totalLength });
		}

		/// <summary>
		/// The arrays are matched by index. values sets how many elements are written, and shorter
		/// companion arrays simply give later elements no attributes or padding.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddNodes(string parentNodeName, string nodeName, scDictionary[] attributes, object[] values, bool?[] padLeft, string[] paddingChar, int?[] totalLength)
		{

			//' add the node
			AddNodesInternal(parentNodeName, nodeName, attributes, values, null, null, null, padLeft, paddingChar, totalLength);
		}

		//'-------------------------------------------------------------------
		//'
		//'       WRITE NODE DATA METHODS
		//'  
		//'       NOTE: These methods must be used after adding a node
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteString(string data)
		{
			// Escapes markup characters such as '<' and '&'. It must follow an open element or
			// attribute.
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					objXmlWriter.WriteString(data);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteText(object data)
		{
			// Writes with no padding.
			this.WriteText(data, null, null, null);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteText(object data, bool? padLeft, string paddingChar, int? totalLength)
		{
			try
			{
				// If the text that reaches WriteData is null, nothing is written, so the element
				// is left empty.
				string strData = poSys.ConvertToStringOrNull(data);
				strData = this.PadStringWithChar(strData, padLeft, paddingChar, totalLength);

				//' write the data
				WriteData(strData);
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteDecimal(object data)
		{
			// Writes with every formatting option left null.
			this.WriteDecimal(data, null, null, null, null, null);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteDecimal(object data, int decimalPlaces)
		{

			// Writes with a fixed number of decimal places and no padding.
			this.WriteDecimal(data, decimalPlaces, null, null, null, null);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteDecimal(object data, int? decimalPlaces, string decimalSeparator, bool? padLeft, string paddingChar, int? totalLength)
		{

			try
			{
				// A null result from FormatDecimal skips both padding and writing, leaving the
				// open element empty.
				string strData = this.FormatDecimal(data, decimalPlaces, decimalSeparator);

				if (strData != null)
				{
					strData = this.PadStringWithChar(strData, padLeft, paddingChar, totalLength);

					//' write the data
					WriteData(strData);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteInteger(object data)
		{

			// Integers reuse the decimal path with zero decimal places, so they get the same
			// number formatting.
			this.WriteDecimal(data, 0, null, null, null, null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteInteger(object data, bool? padLeft, string paddingChar, int? totalLength)
		{

			// Same as above, with padding passed through.
			this.WriteDecimal(data, 0, null, padLeft, paddingChar, totalLength);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteDateTime(object data, string dateFormatString)
		{

			// Writes with no padding.
			this.WriteDateTime(data, dateFormatString, null, null, null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteDateTime(object data, string dateFormatString, bool? padLeft, string paddingChar, int? totalLength)
		{
			try
			{
				// A null result from FormatDateTime skips padding and writing.
				string strData = this.FormatDateTime(data, dateFormatString);

				if (strData != null)
				{
					strData = this.PadStringWithChar(strData, padLeft, paddingChar, totalLength);

					//' write the data
					WriteData(strData);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		//'-------------------------------------------------------------------
		//'
		//'       STREAM UTILITY METHODS
		//'  
		//'       NOTE: These methods must be used inside an XML element tag
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteNewLine()
		{

			//' write a White Space (known as a serial character combination of: 
			//'   "CARRIAGE RETURN" and
			//'   "LINE FEED" ) 
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlWriter != null)
				{
					// Writes Environment.NewLine as whitespace inside the current element; the
					// characters it stands for depend on the operating system.
					objXmlWriter.WriteWhitespace(System.Environment.NewLine);
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void MoveToContent(bool? moveToElement)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// The loop runs only when moveToElement is true. MoveToContent skips
					// whitespace, comments and processing instructions, but it stops on text or
					// end tags. The loop therefore keeps calling Read until it reaches an element
					// or the end of the file. For example, on the text "abc" in <a>abc<b/></a>,
					// MoveToContent stays on the text, Read moves to <b>, and the loop exits
					// there.
					if (moveToElement.GetValueOrDefault() == true & moveToElement.HasValue)
					{
						do
						{
							objXmlReader.MoveToContent();
						} while (objXmlReader.NodeType != XmlNodeType.Element && objXmlReader.Read());

						//' the code above is to cater to an unusual problem I occasionally encounter, 
						//' in which the code becomes "stuck" on black text, normally goes on forever 

					}
					else
					{
						// A single MoveToContent, which may leave the reader on text or an end tag
						// rather than on an element.
						objXmlReader.MoveToContent();
					}
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void MoveToAttribute(string attributeName)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// The bool result is discarded. When the attribute is missing, the reader
					// stays where it was, and the caller cannot tell the difference.
					objXmlReader.MoveToAttribute(attributeName);
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void MoveBackToCurrentElement()
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Returns the reader from an attribute to the element that owns it.
					objXmlReader.MoveToElement();
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SkipChildNodes()
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Moves past the current element and all its descendants to the next node
					// after its end tag.
					objXmlReader.Skip();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReadIntoReader()
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Advances one node; the false returned at end of file is discarded, and the
					// reader's EOF property is what reveals it.
					objXmlReader.Read();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool ReadElementContentAsBoolean()
		{
			bool bRetVal = false;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// The ReadElementContentAs methods need the reader on a start element. They
					// read its text, consume the end tag and leave the reader on the following
					// node. Content that does not convert throws, which closes the file. With no
					// reader open, the result is false.
					bRetVal = objXmlReader.ReadElementContentAsBoolean();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (bRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DateTime ReadElementContentAsDateTime()
		{
			// With no reader open, this returns DateTime.MinValue, which looks the same as a
			// stored minimum date.
			DateTime dtRetVal = DateTime.MinValue;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// The text must use the XML date format to convert.
					dtRetVal = objXmlReader.ReadElementContentAsDateTime();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (dtRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public decimal ReadElementContentAsDecimal()
		{
			decimal dblRetVal;
			dblRetVal = 0;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Returns 0 when no reader is open.
					dblRetVal = objXmlReader.ReadElementContentAsDecimal();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (dblRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double ReadElementContentAsDouble()
		{
			double dblRetVal = 0;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Returns 0 when no reader is open.
					dblRetVal = objXmlReader.ReadElementContentAsDouble();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (dblRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public float ReadElementContentAsFloat()
		{
			float sngRetVal = 0;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Returns 0 when no reader is open.
					sngRetVal = objXmlReader.ReadElementContentAsFloat();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (sngRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int ReadElementContentAsInt()
		{
			int lRetVal = 0;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Text outside the Int32 range throws, which closes the file.
					lRetVal = objXmlReader.ReadElementContentAsInt();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (lRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public long ReadElementContentAsLong()
		{
			long objRetVal = 0;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Returns 0 when no reader is open.
					objRetVal = objXmlReader.ReadElementContentAsLong();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (objRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ReadElementContentAsString()
		{
			string strRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Returns null when no reader is open, and an empty string for an empty
					// element.
					strRetVal = objXmlReader.ReadElementContentAsString();
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
			return (strRetVal);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Object ReadElementContentAsObject()
		{
			System.Object objRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Without a schema, the content comes back as a string.
					objRetVal = objXmlReader.ReadElementContentAsObject();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (objRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public scDictionary ReadCurrentNode()
		{

			// Passes no target, so the element is taken from wherever the reader currently is.
			return ReadNodeInternal(null, null);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public scDictionary ReadNode(string nodeName)
		{

			// Searches forward for the first element with this name and also uses the name as the
			// end tag that stops the scan.
			return ReadNodeInternal(nodeName, nodeName);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetAttribute(string attrName)
		{
			string strRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Returns null when the current element lacks the attribute or when no reader
					// is open.
					strRetVal = objXmlReader.GetAttribute(attrName);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (strRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetAttribute(int attrIndex)
		{
			string strRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// An index outside the attribute count throws ArgumentOutOfRangeException,
					// which closes the file.
					strRetVal = objXmlReader.GetAttribute(attrIndex);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (strRetVal);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ReadString()
		{
			string strRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Concatenates the text of the current element. Unlike most read wrappers,
					// this one throws when no reader is open.
					strRetVal = objXmlReader.ReadString();
				}
				else
				{
					// This throw is caught just below, so the cleanup runs and the same exception
					// reaches the caller.
					throw new ApplicationException(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.HHQyzd16fl());
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (strRetVal);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ReadText(int numOfChars)
		{
			// Reads a fixed number of characters.
			return ReadTextInternal(numOfChars, null);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ReadText(char endMarker)
		{
			// Reads until the marker character, which is kept in the result.
			return ReadTextInternal(null, endMarker);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double ReadDecimal(int numOfChars)
		{
			// Parses the fixed-length text as a double.
			return ReadDecimalInternal(numOfChars, null);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double ReadDecimal(char endMarker)
		{
			// Parses the text up to the marker as a double.
			return ReadDecimalInternal(null, endMarker);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int ReadInteger(int numOfChars)
		{
			// Parses the fixed-length text as an int.
			return ReadIntegerInternal(numOfChars, null);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int ReadInteger(char endMarker)
		{
			// Parses the text up to the marker as an int.
			return ReadIntegerInternal(null, endMarker);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReadToFollowingElement(string elemName)
		{
			try
			{
				// The bool from ReadToFollowing is discarded. When no element by that name
				// follows, the reader ends at end of file.
				if (objXmlReader != null)
				{
					//' copied for new code as an experiment
					objXmlReader.ReadToFollowing(elemName);

				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReadToDescendant(string elemName)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Looks only inside the current element. When it is not found, the reader is
					// left on that element's end tag and the false result is discarded.
					objXmlReader.ReadToDescendant(elemName);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReadToNextSibling(string elemName)
		{
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// When no sibling has the name, the reader lands on the parent's end tag.
					objXmlReader.ReadToNextSibling(elemName);
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ReadOuterXml()
		{
			string strRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{

					// Returns the current node's markup including its own tags and advances the
					// reader past it.
					strRetVal = objXmlReader.ReadOuterXml();
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (strRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ReadInnerXml()
		{
			string strRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{

					// Returns only the markup between the current element's tags, then advances
					// past the element.
					strRetVal = objXmlReader.ReadInnerXml();
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
			return (strRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string ReadContentAsString()
		{
			string strRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{

					// Joins adjacent text, whitespace and CDATA nodes and stops at the first
					// element or end tag.
					strRetVal = objXmlReader.ReadContentAsString();
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
			return (strRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Object ReadContentAsObject()
		{
			System.Object objRetVal = null;
			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					// Without a schema, the content comes back as a string.
					objRetVal = objXmlReader.ReadContentAsObject();
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
			return (objRetVal);
		}

		//'-------------------------------------------------------------------
		//'
		//'       PRIVATE METHODS 
		//'  
		//'-------------------------------------------------------------------
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddNodesInternal(string parentNodeName, string nodeName, scDictionary[] attributes, Object[] values, string dateFormatString, int? decimalPlaces, string decimalSeparator, bool?[] padLeft, string[] paddingChar, int?[] totalLength)
		{

			//' validate on 18-FEB-2013
			try
			{
				// Writes nothing when no writer is open. Otherwise it writes <parent>, then one
				// node element per value holding that value's formatted text, then </parent>. For
				// example, parent "Items", node "Item" and two values give
				// <Items><Item>…</Item><Item>…</Item></Items>. With a null parent, the node
				// elements are written at the current position.
				if (objXmlWriter != null)
				{
					//' if there's a parent node, add it first
					if (parentNodeName != null)
					{
						//' open the parent tag
						objXmlWriter.WriteStartElement(parentNodeName);
					}

					//' add the node and attributes
					if (nodeName != null)
					{
						// A null values array writes one empty node element. An empty array writes
						// no node element, yet the parent is still opened and closed.
						if (values != null)
						{
							//' add the node as many times as is required
							for (int i = 0; i <= (values.Length - 1); i++)
							{
								// attributes[i], padLeft[i], paddingChar[i] and totalLength[i] all
								// pair with values[i].
								Object objCurrVal = values[i];

								//' open the node tag
								objXmlWriter.WriteStartElement(nodeName);

								//' add any attributes defined
								if ((attributes != null) && (i < attributes.Length))
								{

									//' validate on 18-FEB-2013
									string strAttrName = null;

									string strAttrValue = null;

									// A null entry means this element has no attributes.
									if (attributes[i] != null)
									{
										//' add the entire list of attributes in one go
										for (int j = 0; j <= attributes[i].Count - 1; j++)
										{

											//' validate on 18-FEB-2013
											strAttrName = attributes[i].Keys.ElementAt(j);
											// Keys are taken in the dictionary's enumeration
											// order. A null attribute value becomes an empty
											// string through Convert.ToString, giving attr="".
											strAttrValue = Convert.ToString((attributes[i])[strAttrName]);

											//' create the attribute
											objXmlWriter.WriteAttributeString(strAttrName, strAttrValue);
										}
									}
								}

								//' format the value so it can be write to the file
								bool? blnPadLeft = null;
								// These stay null when a padding array is missing or shorter than
								// values, so that element is written unpadded.
								string strPaddingChar = null;
								int? lngTotalLength = null;

								//' intercept the padding arrays so we can pass the right element 
								if ((padLeft != null) && (i < padLeft.Length))
								{
									// Taken from the padLeft entry at the same index as the value.
									blnPadLeft = padLeft[i];
								}

								if ((paddingChar != null) && (i < paddingChar.Length))
								{
									strPaddingChar = paddingChar[i];
								}

								if ((totalLength != null) && (i < totalLength.Length))
								{
									lngTotalLength = totalLength[i];
								}


								//' write the data                        
								if ((objCurrVal is double || objCurrVal is float || objCurrVal is decimal))
								{
									// Values are dispatched by runtime type: double, float and
									// decimal use the shared decimalPlaces and decimalSeparator.
									// int, short, uint and long go to WriteInteger, and DateTime
									// goes to WriteDateTime. Anything else, including byte, ulong
									// and null, goes to WriteText. These methods clean up on their
									// own failure, and the catch below then runs CloseAndCleanUp
									// again on fields that are already null.
									this.WriteDecimal(objCurrVal, decimalPlaces, decimalSeparator, blnPadLeft, strPaddingChar, lngTotalLength);

								}
								else if ((objCurrVal is int || objCurrVal is short || objCurrVal is uint || objCurrVal is long))
								{
									// Integers of the listed types are written with zero decimal
									// places.
									this.WriteInteger(objCurrVal, blnPadLeft, strPaddingChar, lngTotalLength);

								}
								else if ((objCurrVal is DateTime))
								{
									// All DateTime values in one call share the same format
									// string.
									this.WriteDateTime(objCurrVal, dateFormatString, blnPadLeft, strPaddingChar, lngTotalLength);
								}
								else
								{
									// Everything that did not match a type above is written as
									// text.
									this.WriteText(objCurrVal, blnPadLeft, strPaddingChar, lngTotalLength);
								}

								//' close the node tag
								objXmlWriter.WriteEndElement();
							}
						}
						else
						{
							//' write the node without any data
							objXmlWriter.WriteStartElement(nodeName);
							// An element with no content is closed in the self-closing form, for
							// example <Item />.
							objXmlWriter.WriteEndElement();
						}
					}

					//' if there's a parent node, close it
					if (parentNodeName != null)
					{
						//' close the parent tag
						objXmlWriter.WriteEndElement();
					}
				}
			}
			catch (Exception objExp)
			{

				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		/// <summary>
		/// Returns null when no reader is open, at end of file, or when the scan stops on the end
		/// tag. Otherwise it returns the first element found as a dictionary. Because ReadOuterXml
		/// consumes that element, repeated ReadCurrentNode calls walk through sibling elements one
		/// at a time.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private scDictionary ReadNodeInternal(string nodeToGoTo, string endNodeMarker)
		{

			// Stays null on every path that does not reach an element.
			scDictionary objRetVal = null;

			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					//' read until we get to the node we're interested in
					if (nodeToGoTo != null)
					{
						// ReadToFollowing lands on a start element, so after success the scan loop
						// below does not run for ReadNode.
						if (!objXmlReader.ReadToFollowing(nodeToGoTo))
						{
							// A missing element is reported as an exception, which closes the file
							// through the catch below.
							throw new ApplicationException(string.Format(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.fCTE9nh5r9(), nodeToGoTo));
						}
					}

					//' we're on the node we're interested in
					//' read the outer tag into the end node tag
					bool blnReadThroughTag = false;

					// Runs only while the reader is not at end of file, not stopped, and not on an
					// element, which matters mostly for ReadCurrentNode.
					while (!(objXmlReader.EOF || (blnReadThroughTag || objXmlReader.NodeType == XmlNodeType.Element)))
					{
						//' hack, 02-JUN-2011 -> some nodes that can't fit in an XElement exists
						//' need to parse until we reach the outer XML-desired node (for merchants catalogue)
						objXmlReader.MoveToContent();
						// On an element, the loop condition ends the scan on its next check.
						if (objXmlReader.NodeType != XmlNodeType.Element)
						{


							// Because && binds tighter than ||, the nodeToGoTo match needs an end
							// tag, while an endNodeMarker match stops on any node with that name.
							// In ReadCurrentNode both are null, so end tags never stop the scan.
							if ((objXmlReader.NodeType == XmlNodeType.EndElement) && (!string.IsNullOrEmpty(nodeToGoTo) && objXmlReader.Name == nodeToGoTo || endNodeMarker == objXmlReader.Name))
							{
								blnReadThroughTag = true;
								break;
							}
							else
							{
								// Advances one node so that the next MoveToContent does not stay
								// on the same text.
								objXmlReader.Read();
							}
						}
					}

					//' validate on 18-FEB-2013 - removed the redundant nested If
					if (!(objXmlReader.EOF || blnReadThroughTag))
					{

						//' interpret the outer xml as an XElement
						XElement objInputElement = XElement.Parse(objXmlReader.ReadOuterXml());

						//' return the element as a dictionary
						objRetVal = ConvertElementToDictionary(objInputElement);
					}
				}

				//' return the values
				return (objRetVal);

			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private scDictionary ConvertElementToDictionary(XElement element)
		{

			//' validate on 18-FEB-2013
			scDictionary objRetVal = null;

			// Returns null for a null element.
			if (element != null)
			{
				objRetVal = new scDictionary();

				// XML names cannot start with '@', so these reserved keys never collide with a
				// child's name.
				objRetVal["@Name"] = element.Name.LocalName;

				if (element.HasAttributes)
				{

					// Created only when there are attributes, so the key is absent otherwise.
					objRetVal["@Attributes"] = new scDictionary();

					foreach (XAttribute objAttribute in element.Attributes())
					{
						((scDictionary)objRetVal["@Attributes"]).Add(objAttribute.Name.LocalName, objAttribute.Value);
					}
				}

				if (element.HasElements)
				{
					//' names that repeat (a list of items), found once for all the children
					HashSet<XName> repeatedNames = new HashSet<XName>(element.Elements().GroupBy(objChild => objChild.Name).Where(objGroup => objGroup.Skip(1).Any()).Select(objGroup => objGroup.Key));
					// repeatedNames holds every child name that occurs two or more times
					// (Skip(1).Any()); it is built once before the loop.
					foreach (XElement objSubElement in element.Elements())
					{
						//' check for further subtags, or a name that repeats (a list of items)
						if (objSubElement.HasElements || objSubElement.HasAttributes || repeatedNames.Contains(objSubElement.Name))
						{
							//' add a subchild collection if it doesn't exist
							if (!objRetVal.ContainsKey("@ChildNodes"))
							{
								// The list is created on first use, so the key is absent when
								// every child is simple.
								objRetVal.Add("@ChildNodes", new List<scDictionary>());
							}

							((List<scDictionary>)objRetVal["@ChildNodes"]).Add(ConvertElementToDictionary(objSubElement));
						}
						else
						{
							// Keyed by local name, so any namespace prefix is dropped.
							objRetVal.Add(objSubElement.Name.LocalName, objSubElement.Value);
						}
					}
				}
				else
				{
					// A leaf element stores its own text under its own name, next to "@Name".
					objRetVal.Add(element.Name.LocalName, element.Value);
				}


			}

			return (objRetVal);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void WriteData(string data)
		{

			// Null data writes nothing. Non-null data with no open writer throws, unlike the other
			// write wrappers, and the caller's catch then cleans up.
			if (data != null)
			{
				//' validate on 06-APR-2013
				if (objXmlWriter != null)
				{
					objXmlWriter.WriteString(data);
				}
				else
				{
					//' validate on 06-APR-2013 - needed for correct In-memory use of the provider
					throw new ApplicationException(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.HHQyzd16fl());
				}
			}
		}

		//' validate on 18-FEB-2013
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string ReadTextInternal(int? numOfChars, char? endMarker)
		{

			// Returns null at end of file or when both arguments are null, and throws when no
			// reader is open.
			string strRetVal = null;


			try
			{
				//' validate on 18-FEB-2013
				if (objXmlReader != null)
				{
					if (!objXmlReader.EOF)
					{
						if (numOfChars != null)
						{
							// A negative count makes this allocation throw, which closes the file.
							char[] chrData = new char[numOfChars.Value];

							// ReadChars reads text content of the current element; the count it
							// returns is not used.
							objXmlReader.ReadChars(chrData, 0, numOfChars.Value);

							// The whole array is appended, so the string always has numOfChars
							// characters.
							strRetVal = (new StringBuilder(numOfChars.Value)).Append(chrData).ToString();

						}
						else if (endMarker != null)
						{

							char chrLastChar;
							chrLastChar = '\0';

							StringBuilder objSb = new StringBuilder();

							do
							{
								// Each pass reads the current content as one char, appends it,
								// then calls Read. The loop stops after appending the marker or
								// when Read returns false, so the marker ends up in the result.
								chrLastChar = (char)objXmlReader.ReadContentAs(typeof(char), null);
								objSb.Append(chrLastChar);
							} while (!(!objXmlReader.Read() || chrLastChar == endMarker.Value));

							strRetVal = objSb.ToString();
						}
					}
				}
				else
				{
					throw new ApplicationException(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.HHQyzd16fl());
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (strRetVal);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private double ReadDecimalInternal(int? numOfChars, char? endMarker)
		{
			double sngRetVal;

			try
			{
				string strValue = ReadTextInternal(numOfChars, endMarker);
				// Parses with the current culture's number format. Null or unparsable text throws
				// an ApplicationException that quotes the text.
				if (!double.TryParse(strValue, out sngRetVal))
				{
					throw new ApplicationException(string.Format("Invalid decimal (value = '{0}')", strValue));
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (sngRetVal);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int ReadIntegerInternal(int? numOfChars, char? endMarker)
		{
			int lRetVal;

			try
			{
				string strValue = ReadTextInternal(numOfChars, endMarker);
				// Only whole numbers in the Int32 range parse; for example, "12" gives 12, while
				// "12.0" or "" throws.
				if (!int.TryParse(strValue, out lRetVal))
				{
					throw new ApplicationException(string.Format("Invalid integer (value = '{0}')", strValue));
				}
			}
			catch (Exception objExp)
			{
				this.CloseAndCleanUp();
				throw objExp;
			}
			return (lRetVal);
		}
	}
}
