/*
 * Declares raw P/Invoke bindings to the native Talretec library for two opaque handle kinds: keyed
 * parameter sets and positional parameter arrays. Each handle type has typed getters, typed
 * setters that also take a 16-bit type tag, a clone call and a release call, all through unmanaged
 * pointers. Strings come back as pointers to 16-bit code units, which MarshalUtil.ToNetString
 * turns into managed strings.
 */
using System;
using System.Runtime.InteropServices;

namespace BriraTor {
	/// <summary>
	/// Has no fields and serves only as a pointer target, so set and array handles are distinct
	/// pointer types that cannot be mixed up at compile time.
	/// </summary>
	public struct CTalretecParameterSet {
	}

	public struct CTalretecParameterArray {
	}

	unsafe internal static class Native {
		private const String Library = "Talretec";

		[DllImport(Library)] public static extern int TalretecGetParamInt(CTalretecParameterSet* set, uint itemId);
		[DllImport(Library)] public static extern uint TalretecGetParamUInt(CTalretecParameterSet* set, uint itemId);
		[DllImport(Library)] public static extern float TalretecGetParamFloat(CTalretecParameterSet* set, uint itemId);
		[DllImport(Library)] public static extern double TalretecGetParamDouble(CTalretecParameterSet* set, uint itemId);
		/// <summary>
		/// Returns a raw pointer to 16-bit code units, not a managed string, so callers convert it
		/// with ToNetString.
		/// </summary>
		[DllImport(Library)] public static extern ushort* TalretecGetParamString(CTalretecParameterSet* set, uint itemId);
		[DllImport(Library)] public static extern int TalretecGetParamItemType(CTalretecParameterSet* set, uint itemId);
		[DllImport(Library)] public static extern void TalretecSetParamInt(CTalretecParameterSet* set, uint itemId, ushort type, int n);
		[DllImport(Library)] public static extern void TalretecSetParamUInt(CTalretecParameterSet* set, uint itemId, ushort type, uint n);
		[DllImport(Library)] public static extern void TalretecSetParamFloat(CTalretecParameterSet* set, uint itemId, ushort type, float n);
		[DllImport(Library)] public static extern void TalretecSetParamDouble(CTalretecParameterSet* set, uint itemId, ushort type, double n);
		/// <summary>
		/// Copies the items of set into newSet and reports the outcome as an int, not a bool.
		/// </summary>
		[DllImport(Library)] public static extern int TalretecClone(CTalretecParameterSet* set, CTalretecParameterSet* newSet);
		[DllImport(Library)] public static extern void TalretecRelease(CTalretecParameterSet* set);

		/// <summary>
		/// Array getters take a zero-based position while the array setters take an item id, so
		/// values are read back in the order they were set.
		/// </summary>
		[DllImport(Library)] public static extern int TalretecGetArrayInt(CTalretecParameterArray* array, int index);
		[DllImport(Library)] public static extern uint TalretecGetArrayUInt(CTalretecParameterArray* array, int index);
		[DllImport(Library)] public static extern float TalretecGetArrayFloat(CTalretecParameterArray* array, int index);
		[DllImport(Library)] public static extern double TalretecGetArrayDouble(CTalretecParameterArray* array, int index);
		[DllImport(Library)] public static extern ushort* TalretecGetArrayString(CTalretecParameterArray* array, int index);
		[DllImport(Library)] public static extern void TalretecSetArrayInt(CTalretecParameterArray* array, int itemId, ushort type, uint n);
		[DllImport(Library)] public static extern void TalretecSetArrayFloat(CTalretecParameterArray* array, int itemId, ushort type, float n);
		[DllImport(Library)] public static extern void TalretecSetArrayDouble(CTalretecParameterArray* array, int itemId, ushort type, double n);
		[DllImport(Library)] public static extern int TalretecArrayClone(CTalretecParameterArray* array, CTalretecParameterArray* newArray);
		[DllImport(Library)] public static extern void TalretecArrayRelease(CTalretecParameterArray* array);
	}
}
