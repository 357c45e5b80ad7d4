// The start: asks the stand-in device to start the app's MainLauncher activity and run its console.
Android.Device.Start(typeof(XBSlink.Android.MainTabActivity).Assembly);
Android.Device.Run(System.Console.In);
