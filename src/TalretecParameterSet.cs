/*
 * Wraps a pointer to a native parameter set keyed by item id and passes typed reads, writes,
 * item-type queries and cloning to Native calls. It derives from MarshalByRefObject and turns off
 * the remoting lease, so a remote reference to it does not expire. Release frees the pointer once,
 * under a lock shared by all instances, and then sets it to null so repeated disposal does
 * nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace BriraTor {
	public partial class TalretecParameterSet: MarshalByRefObject, IDisposable {

		unsafe private CTalretecParameterSet* m_Native;

		private static Object thisLock = new Object();

		unsafe public TalretecParameterSet(CTalretecParameterSet* native) {
			m_Native = native;
		}

		~TalretecParameterSet() {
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
				Native.TalretecRelease(this.m_Native);
				this.m_Native = null;
			}
		}

		/// <summary>
		/// Returning null gives this remoting object a lease that never expires.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
		#endregion
		
		unsafe public int GetInt(int itemId) {
			// The itemId is cast to uint, so in an unchecked context an id of -1 reaches the
			// native side as 4294967295.
			return Native.TalretecGetParamInt(this.GetNative(), (uint)itemId);
		}

		unsafe public int GetUInt(int itemId) {
			return (int)Native.TalretecGetParamUInt(this.GetNative(), (uint)itemId);
		}

		unsafe public float GetFloat(int itemId) {
			return Native.TalretecGetParamFloat(this.GetNative(), (uint)itemId);
		}

		unsafe public double GetDouble(int itemId) {
			return Native.TalretecGetParamDouble(this.GetNative(), (uint)itemId);
		}

		unsafe public String GetString(int itemId) {
			ushort* tmp = Native.TalretecGetParamString(this.GetNative(), (uint)itemId);
			if (tmp == null) {
				return null;
			}

			return TalretecBaseModule.MarshalUtil.ToNetString(tmp);
		}

		unsafe public int GetItemType(int itemId) {
			return Native.TalretecGetParamItemType(this.GetNative(), (uint)itemId);
		}

		unsafe public void SetInt(int itemId, int type, int n) {
			// The cast to ushort keeps only the low 16 bits of type, so 65537 becomes 1.
			Native.TalretecSetParamInt(this.GetNative(), (uint)itemId, (ushort)type, n);
		}

		unsafe public void SetUInt(int itemId, int type, int n) {
			Native.TalretecSetParamUInt(this.GetNative(), (uint)itemId, (ushort)type, (uint)n);
		}

		unsafe public void SetFloat(int itemId, int type, float n) {
			Native.TalretecSetParamFloat(this.GetNative(), (uint)itemId, (ushort)type, n);
		}

		unsafe public void SetDouble(int itemId, int type, double n) {
			Native.TalretecSetParamDouble(this.GetNative(), (uint)itemId, (ushort)type, n);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool Clone(TalretecParameterSet newSet) {
			// Returns false when the target is null or already released; otherwise returns true
			// only when the native clone call returns 1.
			if (newSet == null) {
				return false;
			}

			CTalretecParameterSet* newNat = newSet.GetNative();

			if (newNat == null) {
				return false;
			}

			return Native.TalretecClone(this.GetNative(), newNat) == 1;
		}

		unsafe public CTalretecParameterSet* GetNative() {
			return m_Native;
		}
		
		// **************** Dispose pattern ****************

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {

			// Both branches end in DisposeFinally, because DisposeSEH only forwards to it.
			if (disposing) {
				DisposeSEH();
			} else {
				DisposeFinally();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
