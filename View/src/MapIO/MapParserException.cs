/*
 * Exception for a map text line that failed to parse, carrying that line's text, its line number
 * and the symbol position within it, all folded into the Message text.
 */
using System;

namespace MapIO
{
    public class MapParserException : Exception
    {
        /// <summary>
        /// Position -1 marks an unknown symbol position.
        /// </summary>
        public MapParserException(string message, string content, int line) : this(message, content, line, -1) { }

        public MapParserException(string message, string content, int line, int pos) : base(message)
        {
            LineContent = content;
            LineNumber = line;
            SymbolPosition = pos;
        }

        public string LineContent { get; private set; }

        public int LineNumber { get; private set; }

        public override string Message { get { return "ERROR: [" + base.Message + "]\n at line " + LineNumber + ":" + SymbolPosition + "\n content " + LineContent + "."; } }

        public int SymbolPosition { get; private set; }
    }
}
