/*
 * Reads a line-based text format in which each registered object appears as blocks opened by a
 * begin-tag line and closed by an end-tag line, with "name=value" lines between them. Callers
 * first register object specifications, then call Read on a stream. Each line is trimmed and
 * skipped if it is empty or starts with ';'. The rest go through a two-state machine that
 * alternates between waiting for a begin tag and collecting parameters until the end tag. Each
 * closed block appends one parameter dictionary to its object's ParamCollection, which
 * GetParamCollection returns read-only by object name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MyLib;
using MyLib.IO;

namespace PolishFormat
{
	public class PolishReader
	{
		/// <summary>
		/// Which of the two handlers gets the next usable line; read sets it to WaitingTagBegin
		/// before the first line of each stream.
		/// </summary>
		private ParserStates _parserState;
		/// <summary>
		/// The object and parameter dictionary of the block being collected; both are null outside
		/// a block.
		/// </summary>
		private PolishObject _processingObject;
		private Dictionary<string, string> _processingParams;
		/// <summary>
		/// Keyed by the exact trimmed begin-tag line, so a begin line matches only if it equals a
		/// registered tag exactly.
		/// </summary>
		private Dictionary<string, PolishObject> _polishObjectsByTagBegin = new Dictionary<string, PolishObject>();
		private Dictionary<string, PolishObject> _registeredPolishObjects = new Dictionary<string, PolishObject>();

		public PolishReader()
		{
			initialize();
		}
		public void AddRequiredObjectSpecifications (string polishObjectName, string tagBeginName, string tagEndName)
		{
			var newObject = new PolishObject {ObjectName = polishObjectName, TagBeginName = tagBeginName, TagEndName = tagEndName};
			
			if (_registeredPolishObjects.ContainsKey (newObject.ObjectName))
			{
				throw new AssertException ("Polish group named '" + newObject.ObjectName + "' has been added already!");
			}
			
			_registeredPolishObjects.Add (newObject.ObjectName, newObject);

			// The name is already registered when this check runs, so when a duplicate tag-begin
			// throws, the name stays in _registeredPolishObjects.
			if (_polishObjectsByTagBegin.ContainsKey (newObject.TagBeginName))
			{
				throw new AssertException ("Polish group with tag-begin '" + newObject.TagBeginName + "' already exists!");
			}

			_polishObjectsByTagBegin.Add (newObject.TagBeginName, newObject);
		}
	
		private void caseWaitingTagBegin (string line)
		{
			// A line that matches no registered begin tag is ignored, so any text between blocks
			// is skipped.
			_processingObject = findPolishObjectByTagBegin (line);

			if (_processingObject != null)
			{
				_processingParams = new Dictionary <string, string>();
				_parserState = ParserStates.WaitingTagEnd;
			}
		}
		private void caseWaitingTagEnd (string line)
		{
			// The end tag is compared exactly against the trimmed line; a begin tag seen inside a
			// block is not special and is treated as a parameter line.
			if (line == _processingObject.TagEndName)
			{
				_processingObject.ParamCollection.Add (_processingParams);
				_processingObject = null;
				_processingParams = null;
				_parserState = ParserStates.WaitingTagBegin;

				return;
			}

			string paramName;
			string paramValue;
			bool parsed = getParam (line, out paramName, out paramValue);

			// Lines that are not a valid name=value pair are ignored silently, while a repeated
			// name within one block throws.
			if (parsed)
			{
				if (_processingParams.ContainsKey (paramName))
				{
					throw new AssertException ("KeyName = '" + paramName + "' already exists in '" + _processingObject.ObjectName + "'!");
				}

				_processingParams.Add (paramName, paramValue);
			}
		}
		private PolishObject findPolishObjectByTagBegin (string tagLine)
		{
			PolishObject foundPolishObject;

			_polishObjectsByTagBegin.TryGetValue (tagLine, out foundPolishObject);

			return foundPolishObject;
		}
		private bool getParam (string line, out string paramName, out string paramValue)
		{
			paramName = null;
			paramValue = null;

			// Splits at the first '=', so the value may itself contain '='; for example, "a = b=c"
			// yields name "a" and value "b=c".
			int equal = line.IndexOf ('=');

			if (equal == -1 || equal == (line.Length - 1))
			{
				return false;
			}

			string processingParamName = line.Substring (0, equal).Trim();
			string processingParamValue = line.Substring (equal + 1).Trim();

			// Both sides must be non-blank after trimming, so "x= " and " =5" are both rejected.
			if ((processingParamName.Length == 0) || (processingParamValue.Length == 0))
			{
				return false;
			}

			paramName = processingParamName;
			paramValue = processingParamValue;

			return true;
		}
		public ReadOnlyCollection<Dictionary<string, string>> GetParamCollection (string polishObjectName)
		{
			PolishObject polishObject;

			if (!_registeredPolishObjects.TryGetValue (polishObjectName, out polishObject))
			{
				return null;
			}

			// Returns null for an unregistered name; otherwise the wrapper gives a read-only view
			// of the object's list, one dictionary per block, in file order.
			return new ReadOnlyCollection<Dictionary <string, string>> (polishObject.ParamCollection);
		}
		private void initialize()
		{

		}
		private bool makeLineUsable (ref string line)
		{
			line = line.Trim();
			
			// A line whose first character after trimming is ';' counts as a comment.
			return !((line == null) || (line.Length == 0) || (line[0] == ';'));
		}
		private void processLine (string line)
		{
			bool useable = makeLineUsable (ref line);

			if (!useable)
			{
				return;
			}

			switch (_parserState)
			{
				case ParserStates.WaitingTagBegin:
					caseWaitingTagBegin (line);
					break;
				case ParserStates.WaitingTagEnd:
					caseWaitingTagEnd (line);
					break;
				default:
					throw new AssertException ("Unknown parser state '" + _parserState + "'!");
			}
		}

		private void read (System.IO.Stream fileStream)
		{
			ITextReader textReader = new TextReader (fileStream);
			
			_parserState = ParserStates.WaitingTagBegin;
			
			string line = textReader.ReadNextLine();
			
			while (line != null)
			{
				processLine (line);
				line = textReader.ReadNextLine();
			}
		}
		public void Read (System.IO.Stream fileStream)
		{
			read (fileStream);
		}
		/// <summary>
		/// Clears registrations as well as the open block, so objects must be registered again
		/// before the next Read.
		/// </summary>
		public void Reset()
		{
			_processingParams = null;
			_processingObject = null;
			
			_registeredPolishObjects.Clear();
			_polishObjectsByTagBegin.Clear();
		}
	}
}
