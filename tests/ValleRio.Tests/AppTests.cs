/*
 * Starts the whole app through AppHost and drives it as a user would, typing into named entries
 * and tapping named buttons and switches. The tests then read back label and entry texts, the
 * recorded alerts, the Preferences dictionary and the sound element's MediaEnded events. They
 * cover the Home calculation with and without a retail margin, input errors, the reset of totals
 * on edit, and settings changed on Configuration being applied when Home is shown again.
 */
using System.Globalization;
using CommunityToolkit.Maui.Views;
using Host;
using Microsoft.Maui.Controls;
using Xunit;

namespace ValleRio.Tests;

// One class: Preferences and Application.Current are static, so these tests never run side by side.
public class AppTests
{
    /// <summary>
    /// Setting the culture before each host keeps every test on en-ZA, with its decimal comma, even
    /// after a test switches to en-US.
    /// </summary>
    static AppHost Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-ZA");
        return new AppHost();
    }

    /// <summary>
    /// An unknown name gives null from FindByName and lands in the throwing arm, as does any
    /// element that is not a label or an entry.
    /// </summary>
    static string Text(AppHost host, string name) => host.Page.FindByName<Element>(name) switch
    {
        Label label => label.Text,
        Entry entry => entry.Text,
        _ => throw new ArgumentException(name),
    };

    /// <summary>
    /// All three entries are always typed, so each call replaces every input left by the previous
    /// one, and an omitted retail margin is typed as empty.
    /// </summary>
    static void Calculate(AppHost host, string cost, string margin, string retail = "")
    {
        host.Type("txt_Cost", cost);
        host.Type("txt_profitMarkup", margin);
        host.Type("txt_RetailMarkup", retail);
        host.Tap("btn_calculate");
    }

    [Fact]
    public void StartShowsHomeWithTheDefaultsStored()
    {
        var host = Start();

        Assert.Equal("Markup Calculator", host.Shell.CurrentItem.Title);
        Assert.IsType<MainPage>(host.Page);
        Assert.Equal(new Dictionary<string, string> { ["store_symbol"] = "R", ["store_tax"] = "15", ["store_showtax"] = "true", ["store_sound"] = "true" }, host.Stored);
        Assert.Equal("Item Cost Price : R", Text(host, "lbl_Cost"));
        Assert.Equal("15% Tax: ", Text(host, "lbl_DispTax1"));
    }

    [Fact]
    public void CalculateWithoutRetailMargin()
    {
        var host = Start();
        Calculate(host, "100", "20");

        // Cost 100 at a 20% margin gives 100 / 0.8 = 125, a profit of 25, 15% tax of 18,75 and a
        // total of 143,75, while an empty retail margin leaves the retail total at zero.
        Assert.Equal("R 125", Text(host, "txt_ProfitTotal"));
        Assert.Equal("Profit is R 25,00", Text(host, "lbl_Profit"));
        Assert.Equal("R 18,75", Text(host, "lbl_NetVat"));
        Assert.Equal("R 143,75", Text(host, "lbl_NetTotal"));
        Assert.Equal("R 0,00", Text(host, "txt_RetailTotal"));
        Assert.Empty(host.Alerts);
    }

    [Fact]
    public void CalculateWithRetailMarginReadsDotsAsCommas()
    {
        var host = Start();
        Calculate(host, "100", "20", "12.5");

        // The typed dot reads back as the culture's comma.
        Assert.Equal("12,5", Text(host, "txt_RetailMarkup"));
        Assert.Equal("R 125", Text(host, "txt_ProfitTotal"));
        // 125 / (1 − 0.125) = 142,857, shown as 142,86, with 15% tax 21,43 and total 164,29.
        Assert.Equal("R 142,86", Text(host, "txt_RetailTotal"));
        Assert.Equal("R 21,43", Text(host, "lbl_RetailVat"));
        Assert.Equal("R 164,29", Text(host, "lbl_RetailTotal"));

        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        Calculate(host, "100", "20", "12.5");
        // The same inputs now come out with a dot, so the totals are formatted in the culture
        // current when Calculate runs.
        Assert.Equal("R 142.86", Text(host, "txt_RetailTotal"));
    }

    [Fact]
    public void MissingCostOrMarginOf100AlertsAndCalculatesNothing()
    {
        var host = Start();
        Calculate(host, "", "20");
        Calculate(host, "100", "100");

        // Each alert is recorded as title, message and button by AppHost.
        Assert.Equal(["Error: Item cost price and Profit % margin must be completed [OK]", "Error: Profit % margin must be less than 100 [OK]"], host.Alerts);
        // Neither failed call changed a total or the profit line.
        Assert.Equal("R 0,00", Text(host, "txt_ProfitTotal"));
        Assert.Equal("R 0,00", Text(host, "lbl_NetTotal"));
        Assert.Equal("", Text(host, "lbl_Profit"));

        Calculate(host, "100", "20", "100");
        Assert.Equal("Error: Retail % margin must be less than 100 [OK]", host.Alerts[^1]);
        Assert.Equal("R 0,00", Text(host, "lbl_RetailTotal"));
    }

    [Fact]
    public void EditingAnInputResetsTheTotals()
    {
        var host = Start();
        Calculate(host, "100", "20", "12.5");
        // Editing a single input zeroes all six totals without another calculation.
        host.Type("txt_Cost", "200");

        foreach (var name in new[] { "txt_ProfitTotal", "lbl_NetVat", "lbl_NetTotal", "txt_RetailTotal", "lbl_RetailVat", "lbl_RetailTotal" })
            Assert.Equal("R 0,00", Text(host, name));
    }

    [Fact]
    public void CalculatePlaysTheClickOnlyWithSoundOn()
    {
        var host = Start();
        var clicks = 0;
        // The stub raises MediaEnded inside Play, so each click is counted as it is played.
        host.Page.FindByName<MediaElement>("mediaElement").MediaEnded += (_, _) => clicks++;
        Calculate(host, "100", "20");
        Assert.Equal(1, clicks);

        host.Go("Configuration");
        // This switch turns the stored sound setting off, so the second calculation plays nothing.
        host.Tap("styleSwitch");
        host.Go("Home");
        Calculate(host, "100", "20");
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void ConfigurationShowsAndStoresTheSettings()
    {
        var host = Start();
        host.Go("Configuration");

        Assert.Equal("R", Text(host, "txt_Currency"));
        Assert.Equal("15", Text(host, "txt_tax"));
        Assert.True(host.Page.FindByName<Switch>("styleSwitch").IsToggled);
        Assert.True(host.Page.FindByName<Switch>("styleSwitchTax").IsToggled);

        host.Type("txt_Currency", "$");
        host.Type("txt_tax", "10");
        host.Tap("styleSwitch");
        host.Tap("styleSwitchTax");
        // Every change is stored at once, with styleSwitch writing store_sound and styleSwitchTax
        // writing store_showtax.
        Assert.Equal(new Dictionary<string, string> { ["store_symbol"] = "$", ["store_tax"] = "10", ["store_showtax"] = "false", ["store_sound"] = "false" }, host.Stored);

        host.Tap("styleSwitch");
        host.Tap("styleSwitchTax");
        Assert.Equal("true", host.Stored["store_sound"]);
        Assert.Equal("true", host.Stored["store_showtax"]);
    }

    [Fact]
    public void HomeShownAgainUsesTheNewSettings()
    {
        var host = Start();
        Calculate(host, "100", "20");
        host.Go("Configuration");
        host.Type("txt_Currency", "$");
        host.Type("txt_tax", "10");
        host.Tap("styleSwitchTax");
        // Home already has a handler, so returning only sends Loaded again, and that must be
        // enough to reread the settings.
        host.Go("Home");

        Assert.Equal("Item Cost Price : $", Text(host, "lbl_Cost"));
        Assert.Equal("10% Tax: ", Text(host, "lbl_DispTax1"));
        // The total shown after returning is zero with the new symbol, although a calculation was
        // made before leaving.
        Assert.Equal("$ 0,00", Text(host, "txt_ProfitTotal"));
        Assert.False(host.Page.FindByName<VisualElement>("stk_taxnet").IsVisible);
        Assert.False(host.Page.FindByName<VisualElement>("stk_taxretail").IsVisible);

        Calculate(host, "100", "20");
        // With tax at 10%, 125 gives 12,50 tax and 137,50 in total, and these labels are still
        // filled while their rows are hidden.
        Assert.Equal("$ 12,50", Text(host, "lbl_NetVat"));
        Assert.Equal("$ 137,50", Text(host, "lbl_NetTotal"));

        host.Go("Configuration");
        host.Type("txt_tax", "");
        host.Go("Home");
        // An emptied tax entry is shown as 0%.
        Assert.Equal("0% Tax: ", Text(host, "lbl_DispTax1"));
    }
}
