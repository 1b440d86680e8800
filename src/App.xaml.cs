/*
 * Builds the app's startup state in the constructor: it loads the XAML, points MonkeyCache at the
 * app data directory, names the LiteDB barrel, and shows a Text page inside a NavigationPage. It
 * then starts App Center analytics and crash reporting and OneSignal push. Opened notifications go
 * to a handler that does nothing, and the lifecycle overrides are empty.
 */
using System;
using Xamarin.Forms;
using Fonty.Views;
using Com.OneSignal.Abstractions;
using Com.OneSignal;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace Fonty
{
    public partial class App : Application
    {

        public App()
        {
            InitializeComponent();

            // If setting the cache path throws, the exception is swallowed, so startup continues.
            try
            {
				MonkeyCache.BarrelUtils.SetBaseCachePath(Xamarin.Essentials.FileSystem.AppDataDirectory);
            }
            catch (Exception)
            {
            }

            MonkeyCache.LiteDB.Barrel.ApplicationId = "fonty";
            MainPage = new NavigationPage(new Text());

            AppCenter.Start("android={APP_CENTER_SECRET};",
                typeof(Analytics), typeof(Crashes));

            OneSignal.Current.StartInit("{ONESIGNAL_APP_ID}")
                .HandleNotificationOpened(HandleNotificationOpened)
                .EndInit();
        }

        private async void HandleNotificationOpened(OSNotificationOpenedResult result)
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
