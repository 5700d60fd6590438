/*
 * Shows a titled list of other apps built from the eight translated descriptions, and when a row
 * is selected, hands that app's AppUrl to the same MyAppContentXamProcess instance that supplied
 * the list.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bridenex.MBoss.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Other : ContentPage
    {
        readonly MyAppContentXamProcess _apps;

        /// <summary>
        /// Lists the sister apps; each description argument is the translated text of its key.
        /// </summary>
        public Other(string title, string otherMBAfro, string otherMBPop, string otherMBRapFr, string otherMBRapUs,
            string otherMBRB, string otherMBVariet, string otherPLBooba, string otherPlMJJ)
        {
            InitializeComponent();
            Title = title;
            _apps = new MyAppContentXamProcess(otherMBAfro, otherMBPop, otherMBRapFr, otherMBRapUs, otherMBRB, otherMBVariet, otherPLBooba, otherPlMJJ);
            MyListView.ItemsSource = _apps.RealAppList;
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A null selection or an item of any other type does nothing.
            if (e.SelectedItem is MyAppContentXamExtended app)
                _apps.GoToAppStore(app.AppUrl);
        }
    }
}
