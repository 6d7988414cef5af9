/*
 * Wraps a pointer to a native parameter array and passes indexed reads and typed writes to Native
 * calls. The constructor stores the pointer without copying it. Release frees the pointer under a
 * lock and then sets it to null, so a later Dispose or finalizer run does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace BriraTor {
	public partial class TalretecParameterArray : IDisposable {

		unsafe private CTalretecParameterArray* m_Native;

		/// <summary>
		/// The field is static, so this one lock serializes releases across every instance of the
		/// class.
		/// </summary>
		private static Object thisLock = new Object();

		unsafe public TalretecParameterArray(CTalretecParameterArray* native) {
			m_Native = native;
		}

		~TalretecParameterArray() {
			Dispose(false);
		}

		#region Dispose pattern		

		private void DisposeSEH() {
			DisposeFinally();
		}

		private void DisposeFinally() {
			unsafe {
				if (m_Native != null) {
					Release();
				}
			}
		}

		unsafe private void Release() {
			lock (thisLock) {
				Native.TalretecArrayRelease(this.m_Native);
				// Setting the pointer to null makes DisposeFinally skip Release on any later
				// Dispose or finalizer call.
				this.m_Native = null;
			}
		}

		#endregion

		unsafe public int GetInt(int index) {
			return Native.TalretecGetArrayInt(this.m_Native, index);
		}

		/// <summary>
		/// The native unsigned result is cast to int, so in an unchecked context 4294967295 comes
		/// back as -1.
		/// </summary>
		unsafe public int GetUInt(int index) {
			return (int)Native.TalretecGetArrayUInt(this.m_Native, index);
		}

		unsafe public float GetFloat(int index) {
			return Native.TalretecGetArrayFloat(this.m_Native, index);
		}

		unsafe public double GetDouble(int index) {
			return Native.TalretecGetArrayDouble(this.m_Native, index);
		}

		/// <summary>
		/// A null native pointer becomes a null string instead of being passed to ToNetString.
		/// </summary>
		unsafe public String GetString(int index) {
			ushort* tmp = Native.TalretecGetArrayString(this.m_Native, index);
			if (tmp == null) {
				return null;
			}

			return TalretecBaseModule.MarshalUtil.ToNetString(tmp);
		}

		unsafe public void SetInt(int itemId, int type, int n) {
			Native.TalretecSetArrayInt(this.m_Native, itemId, (ushort)type, (uint)n);
		}

		unsafe public void SetUInt(int itemId, int type, int n) {
			Native.TalretecSetArrayInt(this.m_Native, itemId, (ushort)type, (uint)n);
		}

		unsafe public void SetFloat(int itemId, int type, float n) {
			Native.TalretecSetArrayFloat(this.m_Native, itemId, (ushort)type, n);
		}

		unsafe public void SetDouble(int itemId, int type, double n) {
			Native.TalretecSetArrayDouble(this.m_Native, itemId, (ushort)type, n);
		}

		/// <summary>
		/// Returns false when the target is null or its pointer is already released; otherwise
		/// returns true only when the native clone call returns 1.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool Clone(TalretecParameterArray newArray) {
			if (newArray == null) {
				return false;
			}

			CTalretecParameterArray* newNat = newArray.m_Native;

			if (newNat == null) {
				return false;
			}

			return Native.TalretecArrayClone(this.m_Native, newNat) == 1;
		}

		unsafe public CTalretecParameterArray* GetNative() {
			return m_Native;
		}

		// **************** Dispose pattern ****************

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
			if (disposing) {
				DisposeFinally();
			} else {
				DisposeFinally();
			}
		}

		/// <summary>
		/// Suppressing finalization after the release stops the finalizer from calling
		/// Dispose(false) again.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
