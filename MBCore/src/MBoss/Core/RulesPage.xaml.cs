/*
 * Builds a rules page from caller-supplied text and a logo resource, and records a "Rules"
 * analytics event each time the page is constructed.
 */
using Microsoft.AppCenter.Analytics;
using System;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bridenex.MBoss.Core
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RulesPage : ContentPage
    {

        public RulesPage(string logoImage, string warning, string release, string rules, string txtWarningtext, string title)
        {
            // Must run first, because the named controls assigned below are created here.
            InitializeComponent();
            Analytics.TrackEvent("Rules");
            PlinesImage.Source = ImageSource.FromResource(logoImage);
            Title = title;
            TxtWarning.Text = warning;
            TxtNextRelease.Text = release;
            //format string following  "\n" saut de ligne
            var list = rules.Split(new string[] { "\\n" }, StringSplitOptions.None);
            var rulesBuilder = new StringBuilder();
            // The leading blank line separates the rules from the text above them.
            rulesBuilder.AppendLine();
            // The split is on the literal two characters backslash and n, not a newline, so a
            // rules value of A\nB gives the two lines "A" and "B".
            foreach (var strListRulesLines in list)
            {
                rulesBuilder.AppendLine(strListRulesLines);
            }
            TxtRules.Text = rulesBuilder.ToString();

            TxtWarningText.Text = "\n" + txtWarningtext;

            var strListThank = new StringBuilder();

            strListThank.AppendLine();
            strListThank.AppendLine("Portugues : Lucia Ferreira Dias");
            strListThank.AppendLine("German    : Hanna Vogel ");
            strListThank.AppendLine("Spanish   : Diego Marin ");
            strListThank.AppendLine("Dutch     : Pieter Claes ");
            strListThank.AppendLine("Italian   : Giulia ");

            // Appends the translator credits after the release text, so it must follow the
            // assignment from release.
            TxtNextRelease.Text += strListThank.ToString();
        }
    }
}
