using System.Runtime.InteropServices;

namespace HiLicense.Sentinels;

/// <summary>
/// Native setup shared by HaspAPI and LicGenAPI
/// </summary>
static class Sentinel
{
	/// <summary>
	/// An assembly takes one resolver, so both binding classes share this one. It loads each import
	/// as the build for the process's architecture (libhasp_arm64.so, hasp_x64.dll), or returns zero
	/// so that the default search for the plain name applies.
	/// </summary>
	static Sentinel()
	{
		NativeLibrary.SetDllImportResolver(typeof(Sentinel).Assembly, (name, assembly, path) =>
		{
			NativeLibrary.TryLoad($"{name}_{RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant()}", assembly, path, out var handle);
			return handle;
		});
	}

	/// <summary>
	/// Calling this makes the runtime run the static constructor first.
	/// </summary>
	public static void TriggerStaticConstructor()
	{
	}
}
