/*
 * Margin calculator page: it turns a cost price and a profit margin percentage into a selling
 * price, can apply a second retail margin on top of that price, and adds tax at a stored rate to
 * each. Settings come from Preferences: the constructor seeds missing keys with defaults, and the
 * Loaded handler reads them again so changes made on the settings page show when the page loads.
 * Any edit of the inputs resets the result fields, the button computes fresh totals, and a sound
 * plays when enabled.
 */
using System;

namespace ValleRio;

public partial class MainPage : Microsoft.Maui.Controls.ContentPage
{
    private bool bool_tax;
    private int count;
    /// <summary>
    /// Selling price from the cost and profit margin, set on each calculation that passes the
    /// margin check.
    /// </summary>
    private decimal totalnet;
    /// <summary>
    /// Retail price from totalnet and the retail margin; only read when the retail box has text,
    /// which is exactly when it has just been set.
    /// </summary>
    private decimal total2;
    private decimal TaxValue;
    private string Symbol;
    private bool sound;
    private bool showtax;

    public MainPage()
    {
        InitializeComponent();
        GetStoredValues();
       
    }

    /// <summary>
    /// For each of the four keys, an empty or absent value is written back with its default (symbol
    /// R, tax 15, show tax and sound on), so later reads, including Convert.ToBoolean in
    /// Loaded_MainPage and on the settings page, find a stored value.
    /// </summary>
    private void GetStoredValues()
    {
        if (string.IsNullOrEmpty(Microsoft.Maui.Storage.Preferences.Default.Get("store_symbol", "")))
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("store_symbol", "R");
            Symbol = "R";
        }
        else
        {
            Symbol = Microsoft.Maui.Storage.Preferences.Default.Get("store_symbol", "");
        }

        if (string.IsNullOrEmpty(Microsoft.Maui.Storage.Preferences.Default.Get("store_tax", "")))
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("store_tax", "15");
            TaxValue = 15;
        }
        else
        {
            // Parsed with the current culture; text that is not a number gives 0.
            decimal.TryParse(Microsoft.Maui.Storage.Preferences.Default.Get("store_tax", ""), out TaxValue);
        }

        if (string.IsNullOrEmpty(Microsoft.Maui.Storage.Preferences.Default.Get("store_showtax", "")))
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("store_showtax", "true");
            showtax = true;
        }
        else
        {
            showtax = Convert.ToBoolean(Microsoft.Maui.Storage.Preferences.Default.Get("store_showtax", ""));
        }

        if (string.IsNullOrEmpty(Microsoft.Maui.Storage.Preferences.Default.Get("store_sound", "")))
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("store_sound", "true");
            sound = true;
        }
        else
        {
            sound = Convert.ToBoolean(Microsoft.Maui.Storage.Preferences.Default.Get("store_sound", ""));
        }

        txt_Cost.Placeholder = " 0,00";
        lbl_Cost.Text = "Item Cost Price : " + Symbol;
        lbl_DispTax1.Text = TaxValue.ToString() + "% Tax: ";
        lbl_DispTax2.Text = TaxValue.ToString() + "% Tax: ";

        if (showtax == true)
        {
            stk_taxnet.IsVisible = true;
            stk_taxretail.IsVisible = true;
        }
        else
        {
            stk_taxnet.IsVisible = false;
            stk_taxretail.IsVisible = false;
        }
    }

    async void btn_Click(System.Object sender, System.EventArgs e)
    {

        // Only emptiness is checked here; the retail margin is optional, and leaving it empty
        // skips the retail price.
        if (string.IsNullOrEmpty(txt_profitMarkup.Text) || string.IsNullOrEmpty(txt_Cost.Text))
        {
            await DisplayAlert("Error", "Item cost price and Profit % margin must be completed", "OK");
        }
        else
        {


            // Dots become the current culture's decimal separator (a comma in en-ZA) so the input
            // parses as a decimal number.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            txt_Cost.Text = txt_Cost.Text.Replace(".", separator);
            txt_profitMarkup.Text = txt_profitMarkup.Text.Replace(".", separator);
            if (!string.IsNullOrEmpty(txt_RetailMarkup.Text))
            {
                txt_RetailMarkup.Text = txt_RetailMarkup.Text.Replace(".", separator);
            }

            //calculate golfer margin price
            decimal z = (1 - (System.Math.Round(Convert.ToDecimal(txt_profitMarkup.Text), 4) / 100));
            // Cost 100 at a 20% margin gives z = 0,8, a price of 125 and a profit of 25. A margin
            // of 100 or more makes z zero or less, so it is refused.
            if (z <= 0)
            {
                await DisplayAlert("Error", "Profit % margin must be less than 100", "OK");
                return;
            }
            totalnet = System.Math.Round(Convert.ToDecimal(txt_Cost.Text), 4) / z;
            //calculate retail price
            if (string.IsNullOrEmpty(txt_RetailMarkup.Text))
            {
                // Shown with two fixed decimals; lines further down overwrite this text with the
                // rounded total.
                txt_ProfitTotal.Text = Symbol + " " + totalnet.ToString("F2");
                lbl_Profit.Text = "Profit is " + Symbol + " " + ((totalnet) - Convert.ToDecimal(txt_Cost.Text)).ToString("F2");
                txt_RetailTotal.Text = Symbol + " 0,00";
            }
            else
            {
                txt_ProfitTotal.Text = "R " + totalnet.ToString("F2");
                lbl_Profit.Text = "Profit is " + Symbol + " " + ((totalnet) - Convert.ToDecimal(txt_Cost.Text)).ToString("F2");

                // Same margin rule as z but applied to the profit-margin price, so margins
                // compound: cost 100 at 20% gives 125, and a 20% retail margin then gives 125 /
                // 0,8 = 156,25.
                decimal n = (1 - (System.Math.Round(Convert.ToDecimal(txt_RetailMarkup.Text), 4) / 100));
                if (n <= 0)
                {
                    await DisplayAlert("Error", "Retail % margin must be less than 100", "OK");
                    return;
                }
                total2 = System.Math.Round(totalnet, 4) / n;
                txt_RetailTotal.Text = Symbol + " " + total2.ToString("F2");

            }

            //calculate the vat on golfer/trader margin
            decimal tax = (totalnet / 100) * TaxValue;

            // Math.Round with two places uses the default banker's rounding, and ToString without
            // a format shows the decimal's own scale rather than a fixed two places.
            lbl_NetVat.Text = Symbol + " " + (System.Math.Round(tax, 2).ToString());
            txt_ProfitTotal.Text = Symbol + " " + (System.Math.Round(totalnet, 2).ToString());
            lbl_NetTotal.Text = Symbol + " " + (System.Math.Round((totalnet + tax), 2)).ToString();

            //check if textbox has info first.
            if (!string.IsNullOrEmpty(txt_RetailMarkup.Text))
            {
                //calculate the tax on retail
                decimal tax2 = (total2 / 100) * TaxValue;

                lbl_RetailVat.Text = Symbol + " " + (System.Math.Round(tax2, 2).ToString());
                txt_RetailTotal.Text = Symbol + " " + (System.Math.Round((total2), 2).ToString());
                lbl_RetailTotal.Text = Symbol + " " + (System.Math.Round((total2 + tax2), 2)).ToString();
            }

            // Plays only when the stored sound setting is true and the calculation got this far
            // without an error alert.
            if (sound == true)
            {
                mediaElement.Play();
            }
        }
    }

    /// <summary>
    /// Stops the player once its playback has ended.
    /// </summary>
    void mediaComplete(System.Object sender, System.EventArgs e)
    {
        mediaElement.Stop();
    }

    /// <summary>
    /// Any input change clears the six result fields to zero with the current symbol and restores
    /// the button caption, so totals from earlier input are not left beside new numbers.
    /// </summary>
    private void txt_Changed(System.Object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
    {
        btn_calculate.Text = "Calculate Totals";
        txt_ProfitTotal.Text = Symbol + " 0,00";
        lbl_NetTotal.Text = Symbol + " 0,00";
        lbl_NetVat.Text = Symbol + " 0,00";
        txt_RetailTotal.Text = Symbol + " 0,00";
        lbl_RetailTotal.Text = Symbol + " 0,00";
        lbl_RetailVat.Text = Symbol + " 0,00";
    }

    /// <summary>
    /// Same as mediaComplete, but for the second media element.
    /// </summary>
    void media2Complete(System.Object sender, System.EventArgs e)
    {
        mediaElement2.Stop();
    }

    /// <summary>
    /// Reads the four settings again without the defaults check, relying on the constructor having
    /// stored every key, then resets the results and tax labels to match.
    /// </summary>
    private void Loaded_MainPage(System.Object sender, System.EventArgs e)
    {
        Symbol = Microsoft.Maui.Storage.Preferences.Default.Get("store_symbol", "");
        sound = Convert.ToBoolean(Microsoft.Maui.Storage.Preferences.Default.Get("store_sound", ""));
        decimal.TryParse(Microsoft.Maui.Storage.Preferences.Default.Get("store_tax", ""), out TaxValue);
        showtax = Convert.ToBoolean(Microsoft.Maui.Storage.Preferences.Default.Get("store_showtax", ""));

        lbl_Cost.Text = "Item Cost Price : " + Symbol;
        txt_ProfitTotal.Text = Symbol + " 0,00";
        lbl_NetTotal.Text = Symbol + " 0,00";
        lbl_NetVat.Text = Symbol + " 0,00";
        txt_RetailTotal.Text = Symbol + " 0,00";
        lbl_RetailTotal.Text = Symbol + " 0,00";
        lbl_RetailVat.Text = Symbol + " 0,00";
        lbl_Profit.Text = "";
        lbl_DispTax1.Text = TaxValue.ToString() + "% Tax: ";
        lbl_DispTax2.Text = TaxValue.ToString() + "% Tax: ";

        if (showtax == true)
        {
            stk_taxnet.IsVisible = true;
            stk_taxretail.IsVisible = true;
        }
        else
        {
            stk_taxnet.IsVisible = false;
            stk_taxretail.IsVisible = false;
        }
    }
}
