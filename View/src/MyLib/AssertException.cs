/*
 * Exception the description tables throw for bad tables and unknown names.
 */
using System;

namespace MyLib
{
	public class AssertException : Exception
	{
		public AssertException() : base() { }
		public AssertException(string message) : base(message) { }
	}
}
