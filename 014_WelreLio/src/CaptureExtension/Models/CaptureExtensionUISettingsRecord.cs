/*
 * Immutable record that carries the same ten UI settings as CaptureExtensionUISettings. One
 * constructor copies each value from a settings object, and ToSettings copies them back into a new
 * one, so values survive a round trip. Because it is a record, equality compares every field, and
 * callers can change single values with a with expression.
 */
using System;

namespace WelreLio.CaptureExtension.Models
{
	/// <summary>
	/// Allgemeine UIEinstellungen 
	/// </summary>
	public record CaptureExtensionUISettingsRecord
    {
        /// <summary>
        /// These four control flags default to true, so a record made with the parameterless
        /// constructor shows each control unless an initializer turns it off.
        /// </summary>
        private readonly bool clipInformationControlEnabled = true;
        private readonly bool actionListControlEnabled = true;
        private readonly bool actionButtonControlEnabled = true;
        private readonly bool teamsControlEnabled = true;

        /// <summary>
        /// OneNote usage defaults to false.
        /// </summary>
        private readonly bool oneNoteUsageEnabled = false;

        /// <summary>
        /// Has no initializer, so it holds the enum's zero value until it is set.
        /// </summary>
        private readonly ApplicationCaptureType applicationCaptureType;
        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        private readonly string useOneNoteForAITopicName = "";
        private readonly AITopicModality aiTopicModality = AITopicModality.None;
        private readonly Guid aiTopicSetId = Guid.Empty;
        private readonly Guid aiTopicSelectedItemSetId = Guid.Empty;

        public bool ClipInformationControlEnabled
        {
            get { return clipInformationControlEnabled; }
            // An init accessor may write a readonly field because it runs only during
            // construction, in object initializers or in with expressions.
            init { clipInformationControlEnabled = value; }
        }
        public bool ActionListControlEnabled
        {
            get { return actionListControlEnabled; }
            init { actionListControlEnabled = value; }
        }
        public bool ActionButtonControlEnabled
        {
            get { return actionButtonControlEnabled; }
            init { actionButtonControlEnabled = value; }
        }
        public bool TeamsControlEnabled
        {
            get { return teamsControlEnabled; }
            init { teamsControlEnabled = value; }
        }
        public bool OneNoteUsageEnabled
        {
            get { return oneNoteUsageEnabled; }
            init { oneNoteUsageEnabled = value; }
        }
        public ApplicationCaptureType ApplicationCaptureType
        {
            get { return applicationCaptureType; }
            init { applicationCaptureType = value; }
        }
        public string UseOneNoteForAITopicName
        {
            get { return useOneNoteForAITopicName; }
            init { useOneNoteForAITopicName = value; }
        }
        public AITopicModality AITopicModality
        {
            get { return aiTopicModality; }
            init { aiTopicModality = value; }
        }
        public Guid AITopicSetId
        {
            get { return aiTopicSetId; }
            init { aiTopicSetId = value; }
        }
        public Guid AITopicSelectedItemSetId
        {
            get { return aiTopicSelectedItemSetId; }
            init { aiTopicSelectedItemSetId = value; }
        }

        /// <summary>
        /// Keeps the field-initializer defaults; callers then set only the values they need through
        /// object initializers.
        /// </summary>
        public CaptureExtensionUISettingsRecord() : base()
        {

        }
        /// <summary>
        /// Copies all ten values through the init accessors. If settings is null, the first
        /// property read throws a NullReferenceException.
        /// </summary>
        public CaptureExtensionUISettingsRecord(CaptureExtensionUISettings settings)
        {
            ClipInformationControlEnabled = settings.ClipInformationControlEnabled;
            ActionListControlEnabled = settings.ActionListControlEnabled;
            ActionButtonControlEnabled = settings.ActionButtonControlEnabled;
            TeamsControlEnabled = settings.TeamsControlEnabled;

            OneNoteUsageEnabled = settings.OneNoteUsageEnabled;
            ApplicationCaptureType = settings.ApplicationCaptureType;
            UseOneNoteForAITopicName = settings.UseOneNoteForAITopicName;
            AITopicModality = settings.AITopicModality;
            AITopicSetId = settings.AITopicSetId;
            AITopicSelectedItemSetId =settings.AITopicSelectedItemSetId;

        }
        /// <summary>
        /// Returns a new settings object on each call, so later changes to it do not affect this
        /// record. For a settings object s, new CaptureExtensionUISettingsRecord(s).ToSettings()
        /// has the same ten values as s.
        /// </summary>
        public CaptureExtensionUISettings ToSettings ()
        {
            return new CaptureExtensionUISettings
            {
                ClipInformationControlEnabled = ClipInformationControlEnabled,
                ActionListControlEnabled = ActionListControlEnabled,
                ActionButtonControlEnabled = ActionButtonControlEnabled,
                TeamsControlEnabled = TeamsControlEnabled,
                OneNoteUsageEnabled = OneNoteUsageEnabled,
                ApplicationCaptureType = ApplicationCaptureType,
                UseOneNoteForAITopicName = UseOneNoteForAITopicName,
                AITopicModality = AITopicModality,
                AITopicSetId = AITopicSetId,
                AITopicSelectedItemSetId =AITopicSelectedItemSetId
            };
        }
    }

}
