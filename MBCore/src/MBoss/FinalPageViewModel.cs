/*
 * An empty view model class with only a parameterless constructor.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    public class FinalPageViewModel
    {
        public FinalPageViewModel()
        {
        }
    }
}
