// Stand-in for the platform (Android or Windows) that runs the app: it installs the Preferences
// store, starts MauiProgram and App, gives the window, the Shell and each page shown a handler,
// shows the alerts and switches the flyout items as a device would.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Storage;

namespace Host;

/// <summary>
/// Builds the app from MauiProgram over an in-memory Preferences store, gives the window, the Shell
/// and each page it shows a handler, and drives pages by flyout title and element name, recording
/// alerts in Alerts.
/// </summary>
public class AppHost : IKeyedServiceProvider
{
    public Dictionary<string, string> Stored { get; } = new();
    public List<string> Alerts { get; } = new();
    public Shell Shell { get; }
    public ShellContent Current { get; private set; }
    public Page Page => ((IShellContentController)Current).GetOrCreateContent();

    readonly IServiceProvider services;

    public AppHost()
    {
        typeof(Preferences).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [new MemoryPreferences(Stored)]);
        services = ValleRio.MauiProgram.CreateMauiApp().Services;
        var window = (Window)services.GetRequiredService<IApplication>().CreateWindow(null);
        var handler = new PlatformWindow();
        handler.SetMauiContext(new MauiContext(this));
        window.Handler = handler;
        Shell = (Shell)window.Page!;
        Show(Shell);
        Current = Shell.CurrentItem.CurrentItem.CurrentItem;
        Show(Page);
    }

    public void Go(string title)
    {
        var left = Page;
        Current = Shell.Items.SelectMany(i => i.Items).SelectMany(s => s.Items).FirstOrDefault(c => c.Title == title)
            ?? throw new ArgumentException($"no flyout item {title}");
        Shell.CurrentItem = Current;
        if (left != Page)
            Loading(left, "SendUnloaded");
        if (Page.Handler == null)
            Show(Page);
        else
            Loading(Page, "SendLoaded");
    }

    public void Type(string name, string text)
    {
        var entry = Page.FindByName<Entry>(name);
        if (entry == null || entry.IsReadOnly)
            throw new ArgumentException($"no entry to type in: {name}");
        entry.Text = text;
    }

    public void Tap(string name)
    {
        var element = Page.FindByName<Element>(name);
        if (element is IButton button)
            button.Clicked();
        else if (element is Switch toggle)
            toggle.IsToggled = !toggle.IsToggled;
        else
            throw new ArgumentException($"no button or switch: {name}");
    }

    static void Loading(Page page, string method) =>
        typeof(VisualElement).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, [typeof(bool)])!.Invoke(page, [false]);

    void Show(Page page)
    {
        var handler = new PlatformView();
        handler.SetMauiContext(new MauiContext(this));
        page.Handler = handler;
    }

    Task<bool> Alert(Page page, AlertArguments alert)
    {
        Alerts.Add($"{alert.Title}: {alert.Message} [{alert.Accept ?? alert.Cancel}]");
        Console.WriteLine($"[alert] {Alerts[^1]}");
        // Always false, as if Cancel were tapped, where MAUI's DisplayAlert returns true when the
        // accept button is chosen.
        return Task.FromResult(false);
    }

    public object? GetService(Type serviceType) => services.GetService(serviceType);

    public object? GetKeyedService(Type serviceType, object? serviceKey) =>
        serviceKey is "Microsoft.Maui.Controls.DisplayAlert" ? new Func<Page, AlertArguments, Task<bool>>(Alert)
            : ((IKeyedServiceProvider)services).GetKeyedService(serviceType, serviceKey);

    public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"no service {serviceType}");

    class PlatformWindow : WindowHandler
    {
        protected override object CreatePlatformElement() => new();
    }

    class PlatformView() : ViewHandler<IView, object>(new PropertyMapper<IView>())
    {
        protected override object CreatePlatformView() => new();
    }

    class MemoryPreferences(Dictionary<string, string> stored) : IPreferences
    {
        public bool ContainsKey(string key, string? sharedName) => stored.ContainsKey(key);
        public void Remove(string key, string? sharedName) => stored.Remove(key);
        public void Clear(string? sharedName) => stored.Clear();
        /// <summary>
        /// Every key shares one dictionary and sharedName is ignored, unlike MAUI Preferences,
        /// where a sharedName selects a separate store.
        /// </summary>
        public void Set<T>(string key, T value, string? sharedName) => stored[key] = Convert.ToString(value)!;
        public T Get<T>(string key, T defaultValue, string? sharedName) =>
            stored.TryGetValue(key, out var value) ? (T)Convert.ChangeType(value, typeof(T)) : defaultValue;
    }
}
