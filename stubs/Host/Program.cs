// Stand-in for the platform (Android or Windows) that runs the app: the screen is printed after the
// start and after each command, one command a line from standard input.
using Host;
using Microsoft.Maui.Controls;

// Reads type, tap and go commands until input ends or quit, hands them to AppHost and prints the
// visible page with field names after the start and after each successful command.
var host = new AppHost();
Print(host);
for (string? line; (line = Console.ReadLine()) != null && line != "quit";)
{
    var words = line.Split(' ', 3);
    try
    {
        switch (words[0])
        {
            case "type" when words.Length > 1:
                host.Type(words[1], words.Length > 2 ? words[2] : "");
                break;
            case "tap" when words.Length > 1:
                host.Tap(words[1]);
                break;
            case "go" when words.Length > 1:
                host.Go(line[3..]);
                break;
            default:
                throw new ArgumentException($"unknown command: {line}");
        }
        Print(host);
    }
    catch (ArgumentException e)
    {
        Console.WriteLine(e.Message);
    }
}

static void Print(AppHost host)
{
    var page = host.Page;
    var names = page.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .Select(f => (element: f.GetValue(page), name: f.Name + ": "))
        .Where(f => f.element is Element)
        .ToDictionary(f => f.element!, f => f.name);
    Console.WriteLine($"== {host.Current.Title}");
    PrintTree(page, names);
}

static void PrintTree(IVisualTreeElement element, Dictionary<object, string> names)
{
    if (element is VisualElement { IsVisible: false })
        return;
    var shown = element switch
    {
        Label label => label.Text,
        Entry entry => string.IsNullOrEmpty(entry.Text) ? $"({entry.Placeholder})" : $"[{entry.Text}]",
        Button button => $"<{button.Text}>",
        Switch toggle => toggle.IsToggled ? "on" : "off",
        _ => null,
    };
    if (shown != null)
        Console.WriteLine($"  {names.GetValueOrDefault(element)}{shown}");
    foreach (var child in element.GetVisualChildren())
        PrintTree(child, names);
}
