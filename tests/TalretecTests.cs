/*
 * Runs xUnit facts against the managed set and array wrappers over the native Talretec library.
 * Each test makes fresh native handles with locally imported create functions, then checks typed
 * round trips, cloning and disposal; the nested subclasses call Dispose(false) so the finalizer
 * path runs without waiting for garbage collection.
 */
using System.Runtime.InteropServices;
using Xunit;

namespace BriraTor.Tests {
	unsafe public class TalretecTests {
		/// <summary>
		/// Native declares no create functions, so the tests import them here to get new handles.
		/// </summary>
		[DllImport("Talretec")] internal static extern CTalretecParameterSet* TalretecCreate();
		[DllImport("Talretec")] internal static extern CTalretecParameterArray* TalretecArrayCreate();

		[Fact]
		public void SetStoresTypedValues() {
			using var set = new TalretecParameterSet(TalretecCreate());
			// Type 65537 is expected to read back as 1, the low 16 bits of 0x10001.
			set.SetInt(1, 65537, 42);
			set.SetUInt(-1, 2, -1);
			set.SetFloat(3, 3, 2.5f);
			set.SetDouble(4, 4, -7.75);
			Assert.Equal(42, set.GetInt(1));
			Assert.Equal(1, set.GetItemType(1));
			// Item id -1 works as a key, and the value -1 read as a double gives 4294967295, the
			// unsigned 2^32 - 1.
			Assert.Equal(-1, set.GetUInt(-1));
			Assert.Equal(4294967295.0, set.GetDouble(-1));
			Assert.Equal(2.5f, set.GetFloat(3));
			Assert.Equal("2.5", set.GetString(3));
			Assert.Equal(-7.75, set.GetDouble(4));
			// An item that was never set yields a null string rather than an empty one.
			Assert.Null(set.GetString(5));
		}

		[Fact]
		public void SetCloneCopiesItems() {
			using var set = new TalretecParameterSet(TalretecCreate());
			using var copy = new TalretecParameterSet(TalretecCreate());
			var released = new TalretecParameterSet(TalretecCreate());
			released.Dispose();
			set.SetInt(7, 1, 5);
			Assert.True(set.Clone(copy));
			Assert.Equal(5, copy.GetInt(7));
			// Clone reports false for a null target, a disposed target or a disposed source.
			Assert.False(set.Clone(null));
			Assert.False(set.Clone(released));
			Assert.False(released.Clone(copy));
		}

		[Fact]
		public void SetReleasesOnDisposeAndFinalizer() {
			var set = new TalretecParameterSet(TalretecCreate());
			set.Dispose();
			Assert.True(set.GetNative() == null);
			// A second Dispose must not throw.
			set.Dispose();
			var finalized = new FinalizedSet(TalretecCreate());
			finalized.RunFinalizer();
			Assert.True(finalized.GetNative() == null);
		}

		[Fact]
		public void ArrayStoresTypedValuesByPosition() {
			using var array = new TalretecParameterArray(TalretecArrayCreate());
			// Ids 10 to 40 come back at positions 0 to 3 in insertion order; position 4 is past
			// the end and gives null.
			array.SetInt(10, 1, -5);
			array.SetUInt(20, 2, -1);
			array.SetFloat(30, 3, 2.5f);
			array.SetDouble(40, 4, -7.75);
			Assert.Equal(-5, array.GetInt(0));
			Assert.Equal(-1, array.GetUInt(1));
			Assert.Equal(2.5f, array.GetFloat(2));
			Assert.Equal("2.5", array.GetString(2));
			Assert.Equal(-7.75, array.GetDouble(3));
			Assert.Null(array.GetString(4));
		}

		[Fact]
		public void ArrayCloneCopiesItems() {
			using var array = new TalretecParameterArray(TalretecArrayCreate());
			using var copy = new TalretecParameterArray(TalretecArrayCreate());
			var released = new TalretecParameterArray(TalretecArrayCreate());
			released.Dispose();
			array.SetDouble(7, 1, 0.5);
			Assert.True(array.Clone(copy));
			Assert.Equal(0.5, copy.GetDouble(0));
			Assert.False(array.Clone(null));
			Assert.False(array.Clone(released));
			Assert.False(released.Clone(copy));
		}

		[Fact]
		public void ArrayReleasesOnDisposeAndFinalizer() {
			var array = new TalretecParameterArray(TalretecArrayCreate());
			array.Dispose();
			Assert.True(array.GetNative() == null);
			array.Dispose();
			var finalized = new FinalizedArray(TalretecArrayCreate());
			finalized.RunFinalizer();
			Assert.True(finalized.GetNative() == null);
		}

		class FinalizedSet : TalretecParameterSet {
			public FinalizedSet(CTalretecParameterSet* native) : base(native) {
			}

			public void RunFinalizer() {
				Dispose(false);
			}
		}

		class FinalizedArray : TalretecParameterArray {
			public FinalizedArray(CTalretecParameterArray* native) : base(native) {
			}

			public void RunFinalizer() {
				Dispose(false);
			}
		}
	}
}
