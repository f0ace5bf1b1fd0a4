using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using muxc = Microsoft.UI.Xaml.Controls;


namespace IWB_Beta
{
    sealed partial class App : Application
    {
        private const string homepage = "https://cn.bing.com";

        /// <summary>
        /// The address that the next webPageView opens; IWB_newtab sets it before it creates the page.
        /// </summary>
        public static string temp_newtaburl = homepage;

        // The window's tab strip; each tab holds one webPageView.
        private static muxc.TabView tabs;

        public App()
        {
            this.InitializeComponent();
        }

        public static void IWB_newtab(string url)
        {
            temp_newtaburl = url;
            muxc.TabViewItem tab = new muxc.TabViewItem
            {
                Header = url,
                Content = new webPageView()
            };
            tabs.TabItems.Add(tab);
            tabs.SelectedItem = tab;
        }

        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            // The tabs are built only on the first launch; a later activation just brings the window forward.
            if (tabs == null)
            {
                tabs = new muxc.TabView();
                tabs.AddTabButtonClick += (sender, args) => IWB_newtab(homepage);
                tabs.TabCloseRequested += (sender, args) => sender.TabItems.Remove(args.Tab);
                Window.Current.Content = tabs;
                IWB_newtab(temp_newtaburl);
            }
            Window.Current.Activate();
        }
    }
}
