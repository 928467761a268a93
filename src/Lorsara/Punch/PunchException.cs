namespace Lorsara.Punch {
using System;

	/// A non-zero result from the native Punch library, carrying its error text.
	public class PunchException : Exception {

		public PunchException(string message) : base(message) {
		}
	}
}
