/*
 * Content page with no code of its own beyond loading its XAML layout.
 */
namespace ValleRio;

public partial class DataPage : Microsoft.Maui.Controls.ContentPage
{
	public DataPage()
	{
		InitializeComponent();
	}
}
