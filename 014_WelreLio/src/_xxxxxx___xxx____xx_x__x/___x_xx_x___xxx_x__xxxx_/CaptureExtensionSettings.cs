/*
 * Mutable settings for the capture extension: four control flags default to true, plus a usage
 * flag, a capture type and four AI-topic fields. CaptureExtensionUISettingsRecord copies every one
 * of these fields in both directions.
 */
using System;

using global::System.Text;


namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_
{
    public class CaptureExtensionSettings
    {
        public bool OneNoteUsageEnabled;

        public WelreLio.CaptureExtension.Models.ApplicationCaptureType ApplicationCaptureType;


        /// <summary>
        /// Clears only the four AI-topic fields back to their declared defaults. The control flags,
        /// the capture type and the usage flag keep their values.
        /// </summary>
        public void ResetAITopic()
        {
            UseOneNoteForAITopicName = "";
            AITopicModality = WelreLio.CaptureExtension.Models.AITopicModality.None;
            AITopicSetId = Guid.Empty;
            AITopicSelectedItemSetId = Guid.Empty;
        }
        private static string _x_xx_x__xx___xx_xxx__(string __x__x___xx_x__x_xx__xx_, string __x_xx_x_xxxx__xxxxx_x_)
        {
            // Each char i is XORed with (key + 7i) % 255. For example, key 400 gives 145 at i=0
            // and 152 at i=1. Running it again with the same key restores the input.
            var key = (char)(__x_xx_x_xxxx__xxxxx_x_[0] + __x_xx_x_xxxx__xxxxx_x_[1] + __x_xx_x_xxxx__xxxxx_x_[2] + __x_xx_x_xxxx__xxxxx_x_[3]);
            char[] chars = __x__x___xx_x__x_xx__xx_.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }


        public bool ClipInformationControlEnabled = true;

        public bool ActionListControlEnabled = true;

        public bool ActionButtonControlEnabled = true;

        public bool TeamsControlEnabled = true;

        public string UseOneNoteForAITopicName = "";

        public WelreLio.CaptureExtension.Models.AITopicModality AITopicModality = WelreLio.CaptureExtension.Models.AITopicModality.None;

        public Guid AITopicSetId = Guid.Empty;

        public Guid AITopicSelectedItemSetId = Guid.Empty;
    }
}
