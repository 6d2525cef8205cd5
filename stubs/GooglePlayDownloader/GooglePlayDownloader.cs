// A stand-in for Google's expansion-file plugin, which no registry serves. It stands in for the
// Android device and the store: settings (environment variables) say whether this is an Android
// device (GPD_ANDROID=1), where external storage is (GPD_STORAGE; unset means none) and which folder
// stands in for the store (GPD_STORE). Expansion files are found on disk by name, and FetchOBB copies
// the main file from the store folder.
using System;
using System.IO;
using System.Linq;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return Environment.GetEnvironmentVariable("GPD_ANDROID") == "1";
	}

	// The expansion-file folder on external storage, or null when there is no external storage.
	public static string GetExpansionFilePath()
	{
		string storage = Environment.GetEnvironmentVariable("GPD_STORAGE");
		return string.IsNullOrEmpty(storage) ? null : Path.Combine(storage, "Android", "obb");
	}

	public static string GetMainOBBPath(string expansionFilePath) { return Find(expansionFilePath, "main"); }

	public static string GetPatchOBBPath(string expansionFilePath) { return Find(expansionFilePath, "patch"); }

	// Fetches the main file from the store into the expansion-file folder.
	public static void FetchOBB()
	{
		string store = Environment.GetEnvironmentVariable("GPD_STORE");
		string target = GetExpansionFilePath();
		string main = Find(store, "main");
		if (main == null || target == null) return;
		Directory.CreateDirectory(target);
		File.Copy(main, Path.Combine(target, Path.GetFileName(main)), true);
	}

	// An expansion file is named kind.version.package.obb.
	static string Find(string folder, string kind)
	{
		if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return null;
		return Directory.GetFiles(folder, kind + ".*.obb").OrderBy(f => f).FirstOrDefault();
	}
}
