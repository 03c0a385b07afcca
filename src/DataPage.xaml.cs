using System.ComponentModel.DataAnnotations;
using System.Net.Mail;
using System.Security.AccessControl;

namespace ValleRio;

public partial class DataPage : Microsoft.Maui.Controls.ContentPage
{
	public DataPage()
	{
		// Loads the single welcome label defined in the page markup.
		InitializeComponent();
	}
}
