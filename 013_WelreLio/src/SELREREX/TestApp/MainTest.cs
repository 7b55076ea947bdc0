/*
 * Prints one greeting line to the console, then exits.
 */
using System;

namespace SELREREX.TestApp
{
    class MainTest
    {
        [STAThread]
        static void Main(string[] args)
        {

            System.Console.WriteLine("HEY THERE!!");

        }
    }
}
