// The host's part of the stand-in: starts the app's MainLauncher activity on Android.Device, then
// reads commands (tap ID, ok, back, screen, wait SECONDS) and prints the screen after each.
using System;
using System.Reflection;
using System.Threading;
using Android;

if (args.Length > 0)
{
    // WIDTHxHEIGHT@DPI
    string[] screen = args[0].Split('x', '@');
    (Device.Width, Device.Height, Device.Dpi) = (int.Parse(screen[0]), int.Parse(screen[1]), int.Parse(screen[2]));
}
Device.Launch(Assembly.Load("Droga_Krzyzowa"));
Console.Write(Device.Screen());
string line;
while (Device.Top != null && (line = Console.ReadLine()) != null)
{
    string[] command = line.Trim().Split(' ', 2);
    try
    {
        switch (command[0])
        {
            case "tap": Device.Tap(command[1]); break;
            case "ok": Device.Ok(); break;
            case "back": Device.Back(); break;
            case "screen": Device.ScreenOffAndOn(); break;
            case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(command[1], System.Globalization.CultureInfo.InvariantCulture))); break;
            default: Console.WriteLine("commands: tap ID, ok, back, screen, wait SECONDS"); continue;
        }
    }
    catch (Exception e) when (e is ArgumentException || e is System.Collections.Generic.KeyNotFoundException || e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
    {
        Console.WriteLine(e.Message);
        continue;
    }
    Console.WriteLine("> " + line);
    Console.Write(Device.Screen());
}
