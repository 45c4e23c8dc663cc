// Raised by ManageOdd when a pick request is missing a required value.
using System;

public class OddException : Exception
{
	public OddException(string message) : base(message)
	{
	}
}
