/*
 * A Xamarin.Forms view whose only state is a bindable ad unit id; it has no drawing or loading
 * code of its own.
 */
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    // https://developers.google.com/admob/android/banner?hl=fr
    public class AdMobView : View
    {
        /// <summary>
        /// Registered as a bindable property so XAML can bind it. It defaults to an empty string
        /// and flows one way, from source to view.
        /// </summary>
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create(
            "AdUnitId",
            typeof(string),
            typeof(AdMobView),
            string.Empty,
            BindingMode.OneWay);

        public string AdUnitId
        {
            get { return (string)GetValue(AdUnitIdProperty); }
            set { SetValue(AdUnitIdProperty, value); }
        }

        public AdMobView()
        {
        }
    }
}
