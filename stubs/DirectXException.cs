// Stand-in for Managed DirectX: the base exception of its devices.
using System;

namespace Microsoft.DirectX
{
	public class DirectXException : Exception
	{
		public DirectXException() { }
		public DirectXException(string message) : base(message) { }
	}
}
