using System;
using System.Globalization;
using System.Runtime.InteropServices;
using BriraTor;

// Usage: item id and value pairs, e.g. 1 42 2 2.5; whole numbers are stored as int (type 1), others as double (type 2).
unsafe {
	using var set = new TalretecParameterSet(TalretecCreate());
	using var clone = new TalretecParameterSet(TalretecCreate());
	for (int i = 0; i + 1 < args.Length; i += 2) {
		int itemId = int.Parse(args[i]);
		if (int.TryParse(args[i + 1], out int n)) {
			set.SetInt(itemId, 1, n);
		} else {
			set.SetDouble(itemId, 2, double.Parse(args[i + 1], CultureInfo.InvariantCulture));
		}
	}
	set.Clone(clone);
	for (int i = 0; i + 1 < args.Length; i += 2) {
		int itemId = int.Parse(args[i]);
		Console.WriteLine($"item {itemId}: {clone.GetString(itemId)} (as int {clone.GetInt(itemId)}, type {clone.GetItemType(itemId)})");
	}
}

[DllImport("Talretec")]
static extern unsafe CTalretecParameterSet* TalretecCreate();
