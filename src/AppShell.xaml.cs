/*
 * Root navigation shell that App sets as its MainPage, built from its XAML.
 */
namespace ValleRio;

public partial class AppShell : Microsoft.Maui.Controls.Shell
{
	public AppShell()
	{
		InitializeComponent();
	}
}
