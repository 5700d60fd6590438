/*
 * View model for a settings screen. It exposes bindable boolean flags for ad removal, pictures and
 * music, plus lazily created commands that open a website and a blog. Each flag setter raises
 * PropertyChanged through the generic NotifyPropertyChanged helper, whose CallerMemberName
 * parameter supplies the property's name. The constructor does nothing, so all flags start false.
 */
using System;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Resources;
using Xamarin.Forms;
using Bridenex.MBoss.V3;

namespace Bridenex.MBoss
{
    #region View Model de la page Setting
    public class SettingViewModel : INotifyPropertyChanged
    {
        AppConstantBase _appConstant;

        private bool IsReviewed { get; set; }
        bool _isAdRemoved;
        public bool IsAdRemoved
        {
            get { return _isAdRemoved; }
            set
            {
                // The outer inequality test repeats the equality check inside the helper; either
                // one alone suppresses the event when the value is unchanged.
                if (_isAdRemoved != value)
                    NotifyPropertyChanged(ref _isAdRemoved, value);
            }
        }

        bool _isAdNotRemoved;
        public bool IsAdNotRemoved
        {
            get { return _isAdNotRemoved; }
            set
            {
                // Set independently of IsAdRemoved; nothing in this class derives one flag from
                // the other.
                if (_isAdNotRemoved != value)
                    NotifyPropertyChanged(ref _isAdNotRemoved, value);
            }
        }

        bool _isPictureNotEnabled;
        public bool IsPictureNotEnabled
        {
            get { return _isPictureNotEnabled; }
            set
            {
                if (_isPictureNotEnabled != value)
                    NotifyPropertyChanged(ref _isPictureNotEnabled, value);
            }
        }

        bool _isMusicNotEnabled;
        public bool IsMusicNotEnabled
        {
            get { return _isMusicNotEnabled; }
            set
            {
                // Likewise separate from IsMusicEnabled, so a view binding to both needs both to
                // be set.
                if (_isMusicNotEnabled != value)
                    NotifyPropertyChanged(ref _isMusicNotEnabled, value);
            }
        }

        bool _isPictureEnabled;
        public bool IsPictureEnabled
        {
            get { return _isPictureEnabled; }
            set
            {
                if (_isPictureEnabled != value)
                    NotifyPropertyChanged(ref _isPictureEnabled, value);
            }
        }

        bool _isMusicEnabled;
        public bool IsMusicEnabled
        {
            get { return _isMusicEnabled; }
            set
            {
                if (_isMusicEnabled != value)
                    NotifyPropertyChanged(ref _isMusicEnabled, value);
            }
        }

        ICommand _reviewAppNavigateCommand;
        ICommand _bugEmailCommand;
        ICommand _otherAppCommand;
        ICommand _rulesPageCommand;
        ICommand _myBlogCommand;
        ICommand _myWebsiteCommand;
        ICommand _removeAdCommand;
        ICommand _enableMusicCommand;
        ICommand _enablePictureCommand;

        public ICommand WebsiteCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance. Its parameter is ignored.
                if (_myWebsiteCommand == null)
                {
                    _myWebsiteCommand = new RelayCommand(param => GoToMyWebsite());
                }
                return _myWebsiteCommand;
            }
        }

        public ICommand BlogCommand
        {
            get
            {
                // Same lazy creation as WebsiteCommand, but the command opens the blog instead.
                if (_myBlogCommand == null)
                {
                    _myBlogCommand = new RelayCommand(param => GoToMyBlog());
                }
                return _myBlogCommand;
            }
        }

        public string Titre { get; private set; }
        public string Message { get; private set; }
        public string Version { get; private set; }
        public string Twitter { get; private set; }
        public string Author { get; private set; }
        public INavigation _currentNavigation;

        public SettingViewModel()
        {
        }

        private void GoToMyWebsite()
        {
            // Hands the address to the device's default handler, which opens it outside the app.
            Device.OpenUri(new Uri("http://www.website.example"));
        }

        private void GoToMyBlog()
        {
            Device.OpenUri(new Uri("http://blog.example/"));
        }

        #region Pour valider la modification des pages si modification d'un objet
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so code that changes a value outside a setter can still raise the event by
        /// property name.
        /// </summary>
        public void NotifyPropertyChanged(string nomPropriete)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(nomPropriete));
        }

        /// <summary>
        /// Returns false and raises nothing when object.Equals finds the values equal; for example,
        /// setting true over true does nothing. Otherwise it stores the value and raises
        /// PropertyChanged with the caller's name, such as "IsMusicEnabled", then returns true.
        /// </summary>
        private bool NotifyPropertyChanged<T>(ref T variable, T valeur, [CallerMemberName]string nomPropriete = null)
        {
            if (object.Equals(variable, valeur))
                return false;
            variable = valeur;
            NotifyPropertyChanged(nomPropriete);
            return true;
        }
        #endregion
    }
    #endregion
}
