/*
 * Settings page that shows the stored currency symbol, tax rate, and the sound and show-tax
 * switches, and writes each change straight back to Preferences as a string, which MainPage reads
 * again when it is loaded.
 */
using System;

namespace ValleRio;

public partial class ConfigPage : Microsoft.Maui.Controls.ContentPage
{
	public ConfigPage()
	{
		InitializeComponent();
		// Fills the controls from Preferences once, after InitializeComponent has created them.
		Load_values();
	}

    private void Load_values()
    {
        txt_Currency.Text = Microsoft.Maui.Storage.Preferences.Default.Get("store_symbol", "");
        styleSwitch.IsToggled = Convert.ToBoolean(Microsoft.Maui.Storage.Preferences.Default.Get("store_sound", ""));
        styleSwitchTax.IsToggled = Convert.ToBoolean(Microsoft.Maui.Storage.Preferences.Default.Get("store_showtax", ""));
        txt_tax.Text = Microsoft.Maui.Storage.Preferences.Default.Get("store_tax", "");
    }

    void SwitchToggled(System.Object sender, Microsoft.Maui.Controls.ToggledEventArgs e)
    {
        // e.Value is a bool whose ToString gives "False" or "True"; storing lower-case "true" or
        // "false" keeps text that Convert.ToBoolean reads back.
        if (e.Value.ToString() == "False")
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("store_sound", "false");
        }
        else
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("store_sound", "true");
        }
    }

    private void Save_Symbol(System.Object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
    {
        // Runs on every text change, so the stored symbol always matches the box, including an
        // empty one, which is only replaced by a default when MainPage is next constructed.
        Microsoft.Maui.Storage.Preferences.Default.Set("store_symbol", txt_Currency.Text);
    }

    private void Loaded_Config(System.Object sender, System.EventArgs e)
    {

    }

    private void Save_Tax(System.Object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
    {
        // Stored as typed; MainPage reads text that is not a number as 0.
        Microsoft.Maui.Storage.Preferences.Default.Set("store_tax", txt_tax.Text);
    }

    void SwitchToggledTax(System.Object sender, Microsoft.Maui.Controls.ToggledEventArgs e)
    {
        if (e.Value.ToString() == "False")
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("store_showtax", "false");
        }
        else
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("store_showtax", "true");
        }
    }
}
