/*
 * Android application class; the runtime uses the handle constructor, and CreateMauiApp hands app
 * construction to MauiProgram.
 */
using Android.App;
using Android.Runtime;

namespace ValleRio;

[Application]
public class MainApplication : MauiApplication
{
	public MainApplication(IntPtr handle, JniHandleOwnership ownership)
		: base(handle, ownership)
	{
	}

	protected override Microsoft.Maui.Hosting.MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
