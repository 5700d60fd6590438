/*
 * Builds three fixed display strings once in the constructor, with public setters so callers can
 * replace them later.
 */
using System.Text;
using Xamarin.Forms;

namespace Bridenex.MBoss
{
    public class RulesViewModel
    {
        public string TxtRules { get; set; }
        public string TxtWarningText { get; set; }
        public string TxtThanksText { get; set; }

        public RulesViewModel()
        {
            var sb = new StringBuilder();

            // AppendLine adds only Environment.NewLine, so TxtRules is a single line break.
            sb.AppendLine();

            TxtRules = sb.ToString();

            // A literal "\n", unlike the Environment.NewLine that AppendLine writes to the other
            // two texts.
            TxtWarningText = "\n";

            var sb_Thanks = new StringBuilder();

            // Starts the credits with a blank line; each entry below also ends with a line break,
            // the last included.
            sb_Thanks.AppendLine();
            sb_Thanks.AppendLine("Portugues : Paulo Ferreira");
            sb_Thanks.AppendLine("German    : Anna Keller ");
            sb_Thanks.AppendLine("Spanish   : Lucas Martin ");
            sb_Thanks.AppendLine("Dutch     : Jan Peeters ");
            sb_Thanks.AppendLine("Italian   : Giulia ");

            TxtThanksText = sb_Thanks.ToString();
        }
    }
}
