using System;
using Microsoft.Maui;

namespace ValleRio;

public partial class App : Microsoft.Maui.Controls.Application
{
    public App()
    {
        InitializeComponent();
        Microsoft.Maui.Handlers.WindowHandler.Mapper.AppendToMapping("IWindow", (handler, view) =>
        {
#if WINDOWS
        var mauiWindow = handler.VirtualView;
        var nativeWindow = handler.PlatformView;
        nativeWindow.Activate();
        IntPtr windowHandle = WinRT.Interop.WindowNative.GetWindowHandle(nativeWindow);
        Microsoft.UI.WindowId windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(windowHandle);
        Microsoft.UI.Windowing.AppWindow appWindow = Microsoft.UI.Windowing.AppWindow.GetFromWindowId(windowId);
        appWindow.Resize(new Windows.Graphics.SizeInt32(WindowWidth, WindowHeight));
#endif
        });

        MainPage = new AppShell();
    }

    private const int WindowWidth = 400;

    private const int WindowHeight = 500;
}
