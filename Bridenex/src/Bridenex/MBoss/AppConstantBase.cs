/*
 * Groups compile-time string constants, among them two operating-system labels, one for Android
 * and one for IOS.
 */
namespace Bridenex.MBoss
{
    public class AppConstantBase
    {
        public const string TwitterName = "@SampleQuizAuthor";
        public const string AuthorName = "Bridenex";
        public const string Online_Os_Android = "Android";
        public const string Online_Os_IOS = "IOS";
    }
}
