/*
 * Shortens a MaxLengthAttribute's Name to 1024 characters when it is longer. It then writes the
 * shortened attribute back through the model builder without saving, invalidates services keyed by
 * its Id, and records a convention remark for it.
 */
namespace WelreLio
{
    using WelreLio.ElectronXx;
    using WelreLio.Runtime;


    using static WelreLio.Services;

    using static BraincoreUtil;

    internal sealed class MaxLengthAttributeConvention : SaveChangesConvention<MaxLengthAttribute>
    {
        private static readonly ILogger _logger = LogManager.GetLogger(typeof(MaxLengthAttributeConvention).FullName);

        public override void SetModel(ConventionModelBuilder modelBuilder, MaxLengthAttribute attribute)
        {
            var truncated = false;
            // Captured before trimming so the remark can report how many characters were cut: for
            // a 1500-character name that is 476.
            var originalValue = attribute.Name;
            if (!string.IsNullOrWhiteSpace(attribute.Name) && attribute.Name.Length > 1024)
            {
                _logger.LogDebugX(nameof(Strings.__xx__x__x__xxx_xx____xxx__x), 1024, nameof(Strings.__xx_xx__xxx____xxx__x), attribute.Id);
                // Remove(1024) keeps indexes 0 to 1023, so exactly 1024 characters remain.
                attribute.Name = attribute.Name.Remove(1024);
                truncated = true;
            }

            if (truncated)
            {
                // andSave is false, so the upsert does not save at this point.
                modelBuilder.Upsert<MaxLengthAttribute>(attribute, true, andSave: false);
                modelBuilder.InvalidateServices(attribute.Id);
            }

            if (truncated)
            {
                modelBuilder.ConventionRemarks.Add(new()
                {
                    StackTrace = RenderLogMessage(nameof(Strings.__x____xx__xx_xx_x____xxxx), 0, false),
                    Markdown = RenderLogMessage(nameof(Strings.Name__TV__TV_was_trimmed_to__TV___TV_char__TV_), new[] { (originalValue.Length - 1024).ToString() }),
                    Property = attribute,
                });
            }
        }
    }
}
