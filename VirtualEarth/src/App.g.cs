// The half of App that the Silverlight build generates from App.xaml.
namespace VirtualEarth
{
    public partial class App : System.Windows.Application
    {
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/VirtualEarth;component/App.xaml", System.UriKind.Relative));
        }
    }
}
