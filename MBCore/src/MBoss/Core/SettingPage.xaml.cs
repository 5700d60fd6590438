/*
 * Settings page that records an App Center event when built, then shows the given title, embedded
 * logo, fixed contact details and caller-supplied message.
 */
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Bridenex.MBoss.Core
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingPage : ContentPage
	{
		public SettingPage(string logoImage, string messageXamarin, string title)
		{
			InitializeComponent();
			// Fires on each construction of the page, not each time it appears.
			Analytics.TrackEvent("Rules");
			Title = title;
			this.PlinesImage.Source = ImageSource.FromResource(logoImage);
			this.TxtEmail.Text = "author@example.com";
			this.TxtTwitter.Text = "@ExampleAuthor";
			this.TxtAuthor.Text = "Example Author";
			this.TxtMessage.Text = messageXamarin;
		}
	}
}
