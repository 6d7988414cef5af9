/*
 * Converts a null-terminated native UTF-16 pointer into a managed string.
 */
using System;

namespace BriraTor {
	public static class TalretecBaseModule {
		public static class MarshalUtil {
			unsafe public static String ToNetString(ushort* str) {
				return new String((char*)str);
			}
		}
	}
}
