/*
 * Opens a fixed URL, which Unscramble builds from two string constants, through
 * DistribHelpers.LaunchUrl with its second argument set to true. There is no CanExecute override,
 * so availability follows the BrainAction base class.
 */
using System;
using WelreLio.Core;
using WelreLio.Client.Actions;
using WelreLio.Utilities;
using WelreLio.Interface;

namespace WelreLio.Shell.Actions
{
    [Action("Application.Tutorials")]
    public class TutorialsAction : BrainAction
    {
        protected override void Execute(ActionContext context)
        {
            WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.LaunchUrl(Unscramble("º\u00AD\u0094\u0097ÔÚÓs|e7TOKWN\"#?v<\t\0[\u000F÷ýÿå÷ÄÀÀ", "Ù\u0015H\u009BnÐãbqä÷Ú"), true);
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
