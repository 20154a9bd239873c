/*
 * An exception type whose Message property returns the fixed text InvalidShapeType.
 */
using System;

namespace Scout.Common.ScoutExceptions
{
    public class InvalidShapeTypeException : ApplicationException
    {
        public override string Message
        {
            get { return "InvalidShapeType"; }
        }
    }
}
