/*
 * Entry point: initialises AppKit, then hands control to the Cocoa run loop.
 */
using AppKit;
using Foundation;

namespace SyvaFen
{

    class MainClass
    {
        static void Main(string[] args)
        {
            NSApplication.Init();
            NSApplication.Main(args);
        }
    }
}
