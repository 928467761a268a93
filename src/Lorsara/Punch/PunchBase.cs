/*
 * Wraps a native handle from PCreate, freeing it with PRelease on Dispose, and turns nonzero
 * native result codes into PunchException with the handle's error text.
 */
namespace Lorsara.Punch {
using System;
using System.Runtime.InteropServices;

	public class PunchBase : IDisposable {

		[DllImport("Punch.dll")]
		private static extern IntPtr PCreate();

		[DllImport("Punch.dll")]
		private static extern void PRelease(IntPtr punchHandle);

		[DllImport("Punch.dll")]
		private static extern IntPtr PGetErrorString(IntPtr punchHandle);

		[DllImport("Punch.dll")]
		private static extern void PSwitchStreams();

		public static void SwitchStreams() {
			PSwitchStreams();
		}

		internal IntPtr Handle {
			get { return _handle; }
		}

		private IntPtr _handle;
		private bool _disposed;

		internal PunchBase() {
			_handle = PCreate();
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the first call acts; the handle is released only when disposing is true but is
		/// zeroed either way.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!_disposed) {
				if (disposing) {
					PRelease(_handle);
				}

				_handle = IntPtr.Zero;
				_disposed = true;
			}
		}

		internal string GetStringValue(IntPtr ptr) {
			return Marshal.PtrToStringUni(ptr);
		}

		/// <summary>
		/// Zero means success; any other code throws with the native message, read as UTF-16.
		/// </summary>
		internal void CheckError(int result) {
			if (result != 0) {
				throw new PunchException(GetStringValue(PGetErrorString(_handle)));
			}
		}
	}
}
