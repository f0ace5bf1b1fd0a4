using System;
using System.Collections.Generic;

using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;


namespace IWB_Beta
{
    public sealed partial class webPageView : Page
    {

        public webPageView()
        {
            this.InitializeComponent();
            // Reads the shared static that is set before this page is created, so each new tab
            // starts on the address that was requested for it.
            string turl = App.temp_newtaburl;
            if (!turl.StartsWith("http://") && !turl.StartsWith("https://"))
            {
                turl = "http://" + turl;
            }
            if (!Priv_IsUriVal(turl))
            {
                turl = "https://cn.bing.com/search?q=" + System.Web.HttpUtility.UrlEncode(turl);
            }
            wbve.Source = new Uri(turl);
        }

        private void deb(string val)
        {
            ContentDialog dialog = new ContentDialog
            {
                Title = "debug",
                Content = val,
                PrimaryButtonText = "close",
                FullSizeDesired = false
            };

            _ = dialog.ShowAsync();
        }

        /// <summary>
        /// tip and err build the same non-full-size dialog and differ only in their default title,
        /// so callers can pass their own title and button text.
        /// </summary>
        private void tip(string val, string tit = "提示", string clt = "确定")
        {
            ContentDialog dialog = new ContentDialog
            {
                Title = tit,
                Content = val,
                PrimaryButtonText = clt,
                FullSizeDesired = false
            };

            // The returned operation is discarded, so the handler returns without waiting for the
            // dialog to close.
            _ = dialog.ShowAsync();
        }

        private void err(string val, string tit = "错误", string clt = "确定")
        {
            ContentDialog dialog = new ContentDialog
            {
                Title = tit,
                Content = val,
                PrimaryButtonText = clt,
                FullSizeDesired = false
            };

            _ = dialog.ShowAsync();
        }

        private bool Priv_IsUriVal(string str)
        {
            // The prefix is added here as well, so callers may pass a bare host; a value that
            // already has it is tested unchanged.
            if (!str.StartsWith("http://") && !str.StartsWith("https://"))
            {
                str = "http://" + str;
            }
            // Any exception from building or running the pattern is reported as "not a URL", which
            // leads callers to a search instead.
            try
            {
                string pattern = @"^http(s)?://(([\w-]+\.)+[\w-]+|[\w-]+(?=[:/]))(:([1-5]?\d{1,4}|6[0-4]\d{3}|65[0-4]\d\d|655[0-2]\d|6553[0-5]))?(/[\w- ./?%&=+#~!*()':;,@$]*)?$";
                return System.Text.RegularExpressions.Regex.IsMatch(str, pattern);
            }
            catch
            {
                return false;
            }
        }

        private void AutoSuggestBox_TextChanged(AutoSuggestBox sender, AutoSuggestBoxTextChangedEventArgs args)
        {
            // Only typing refreshes the list; text set from code (such as the current page
            // address) or chosen from a suggestion leaves the list as it is.
            if (args.Reason == AutoSuggestionBoxTextChangeReason.UserInput)
            {
                List<string> suggestions = new List<string>();

                // Suggestions carry the text as typed, so choosing one later submits that form.
                string text = sender.Text;

                // Empty text gives an empty list, which clears the suggestions.
                if (text != "")
                {
                    if (Priv_IsUriVal(text))
                    {
                        suggestions.Add("访问：" + text);
                    }

                    suggestions.Add("搜索：" + text);
                }

                sender.ItemsSource = suggestions;
            }
        }

        private void Web_Go(AutoSuggestBox sender, AutoSuggestBoxQuerySubmittedEventArgs args)
        {
            string turl = sender.Text;
            // Without a chosen suggestion, turl stays as the typed text and the two prefix checks
            // are skipped.
            if (args.ChosenSuggestion != null)
            {
                if (args.QueryText.StartsWith("搜索："))
                {
                    // Substring(3) removes the three-character prefix; a query of "a b" is encoded
                    // as "a+b".
                    turl = "https://cn.bing.com/search?q=" + System.Web.HttpUtility.UrlEncode(args.QueryText.Substring(3));
                }

                if (args.QueryText.StartsWith("访问："))
                {
                    turl = args.QueryText.Substring(3);
                }
            }

            if (!turl.StartsWith("http://") && !turl.StartsWith("https://"))
            {
                turl = "http://" + turl;
            }
            if (!Priv_IsUriVal(turl))
            {
                // Text that fails the check is searched as the raw query text, not the prefixed
                // turl.
                turl = "https://cn.bing.com/search?q=" + System.Web.HttpUtility.UrlEncode(args.QueryText);
            }
            // The bar is set here as well as in Web_Load so it starts moving as soon as the query
            // is submitted.
            pgb.IsIndeterminate = true;
            wbve.Source = new Uri(turl);
        }

        private void Web_Load(WebView sender, WebViewNavigationStartingEventArgs args)
        {
            pgb.IsIndeterminate = true;
            // The box shows the target address while loading, including for links clicked inside
            // the page.
            asb.Text = args.Uri.ToString();
        }

        /// <summary>
        /// Handles the WebView's Loaded event; the overload below handles NavigationCompleted and
        /// also refreshes the address box.
        /// </summary>
        private void Web_Loaded(object sender, RoutedEventArgs e)
        {
            pgb.IsIndeterminate = false;
        }

        private void Web_Loaded(WebView sender, WebViewNavigationCompletedEventArgs args)
        {
            pgb.IsIndeterminate = false;
            // Writing the final Uri here shows any redirect target; because this is set from code,
            // the TextChanged handler builds no suggestions.
            asb.Text = args.Uri.ToString();
        }

        private void Web_Fail(object sender, WebViewNavigationFailedEventArgs e)
        {
            err("加载失败，错误原因：" + e.WebErrorStatus.ToString(), "提示", "确定");
        }

        private void Web_NewTab(WebView sender, WebViewNewWindowRequestedEventArgs args)
        {
            // Marking the request handled means the WebView does not handle it itself, and App
            // opens the link in a new tab.
            args.Handled = true;
            App.IWB_newtab(args.Uri.ToString());
        }

        private void Web_But_Back(object sender, RoutedEventArgs e)
        {
            // If GoBack throws, the teaching tip saying there is no page to go to opens instead.
            try
            {
                wbve.GoBack();
            }
            catch
            {
                errtip.IsOpen = true;
            }
        }

        private void Web_But_Forw(object sender, RoutedEventArgs e)
        {
            try
            {
                wbve.GoForward();
            }
            catch
            {
                errtip.IsOpen = true;
            }
        }

        private void More_Inf(object sender, RoutedEventArgs e)
        {
            ContentDialog dialog = new ContentDialog
            {
                Title = "关于 IWB 浏览器(Beta 0.4)",
                Content = "作者：Example Studio\r\n内核：EdgeHTML\r\n最低支持版本：Windows10 1803\r\n发布时间：2022-07-24 20:40:00\r\n\r\n更新日志：\r\nBeta 0.4(20220724): 新增多标签页浏览\r\nBeta 0.3(20220710): 更新了搜索功能和图标\r\nBeta 0.2(20220708): 添加前进后退\r\nBeta 0.1(20220707): 首版",
                PrimaryButtonText = "关闭",
                FullSizeDesired = false
            };

            _ = dialog.ShowAsync();
        }

        private void Web_But_Refr(object sender, RoutedEventArgs e)
        {
            wbve.Refresh();
        }

        private void Function_no_compl(object sender, RoutedEventArgs e)
        {
            tip("未完成功能", "提示", "确定");
        }

        private void Function_fullscreen(object sender, RoutedEventArgs e)
        {
            FullScreen();
        }

        private void FullScreen()
        {
            var view = Windows.UI.ViewManagement.ApplicationView.GetForCurrentView();
            var currentFullScreenState = view.IsFullScreenMode;
            // The current state is read on each call, so the same menu item switches full screen
            // on and off.
            if (currentFullScreenState)
            {
                //Exits from full screen state
                view.ExitFullScreenMode();
            }
            else
            {
                view.TryEnterFullScreenMode();
            }
        }
    }
}
