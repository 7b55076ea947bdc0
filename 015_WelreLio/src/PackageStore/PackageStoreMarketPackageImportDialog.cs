/*
 * Builds a dialog with a translated title and explanatory text for a package import job. It
 * registers a callback with CommandSyncUI that reads the job's success and failure counts, closes
 * the dialog and posts a notification with both counts filled into a translated message.
 */
namespace WelreLio.PackageStore
{
  using WelreLio.Diagnostics.Logging;
  using WelreLio.Localizations;
  using WelreLio.Market;
  using Xwt;

  public class PackageStoreMarketPackageImportDialog : CommandDialog
  {
    private IPackageImportJob _importJob;

    public PackageStoreMarketPackageImportDialog(IPackageImportJob importJob)
    {
      _importJob = importJob;
      BuildLayout();
    }

    private void BuildLayout()
    {
      Title = Strings.Translate(
        DecodeString("BnuVpRHGy\r\u0004\u0014>?\t\u0003\u0014TÕáûúø", "¬n¸/\u001C&øN7ÛîO7º"),
        0,
        false
      );

      Width = 600;

      Label infoLabel = new WrappedLabel(
        Strings.Translate(
          DecodeString("5\u001FæÇÿãûÖîü÷\u0085¡®º²\u0083Å¶\u009Crk}\u007FmPB]W", "Ä?c\r\u0089y\t"),
          0,
          false
        )
      )
      {
        Wrap = WrapMode.Word,
      };

      var packageVBox = new VBox();
      Content = packageVBox;

      packageVBox.PackStart(infoLabel);

      // ReportResult is handed to CommandSyncUI instead of being called directly, so when it runs
      // is up to the base class.
      CommandSyncUI(() =>
      {
        ReportResult();
      });

      FinishLayout();
    }

    private void ReportResult()
    {
      int succeeded, failed;
      // Both counts come back through out parameters and fill the notification message's two
      // arguments.
      _importJob.GetResultCounts(out succeeded, out failed);

      Close();

      NotificationCenter.Default.Show(
        Strings.Translate(string.Empty, 0, false),
        Strings.Translate(
          DecodeString("+\u0015\u001C1éùñèàæýó×¤\u00A0¼½Ï§\u009F\u0093\u008FdxzuOk@[M(.&<", ")6Î<æZP\u0084"),
          new string[]
          {
            succeeded.ToString(DecodeString(">G", "ðjf®§3Ó\u001Ex")),
            failed.ToString(DecodeString("\u0082ã", "\u000B$r+Û\u009Cô·")),
          }
        )
      );
    }

    private static string DecodeString(string data, string key)
    {
      // Same seeding as the panel's helper: keys need at least four characters, and the masks run
      // (seed + 7i) % 255.
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = data.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    /// <summary>
    /// This runs during static initialization and calls DecodeString, so its key must supply at
    /// least four characters.
    /// </summary>
    private static readonly ILogger Log = LogManager.GetLogger(DecodeString("", "¥\u0086øpl@L"));
  }
}
