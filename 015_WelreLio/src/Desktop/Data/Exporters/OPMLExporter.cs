/*
 * Exports brain data as a single text file. The brain, optionally limited to the current
 * selection, is converted to a QuickChat brain and wrapped in a BrainQuickChatDocument; its search
 * document is built, and its text is written in one UTF-8 call. Progress moves through 20, 50 and
 * 80 percent. Cancellation is checked twice before writing, and any exception is logged and
 * returned as a failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio.Core;
using WelreLio.Core.QuickChat;
using WelreLio.Desktop.Data_Exchange;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Data.Exporters;

using Data = IBrainData;

public class OPMLExporter : IBrainDataExporter
{
    public string Name => DecodeString("", "Ö¥6¢Øy\u0006|\u008D²");

    public bool SupportsSelections => true;

    public bool SupportsOptions => false;

    public string? OptionsXamlID => DecodeString("]HC", "Ñ±¡\u0004%\u0018õ");

    private static readonly ILogger _logger = LogManager.GetLogger(DecodeString("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087õÏÎª¾§¿\u0093\u009BÁ¢\u0098}x\\oUDFXX\u0006930\u000E#\u000F\u0001\u001DÆòá÷íÒÈÆ", "o\u001AâÌùÌ¥ó\"Þ©÷uð"));

    public OPMLExporter() : base() { }

    public ExportDataResponse ExportBrainData(Data data, Guid brainID, string outputDirectory, bool useSelections, CancellationToken ct, IBrainDataExportProgress progress)
    {
        try
        {
            // The data is cast once up front; data that is not a BrainData throws here and ends in
            // the catch below.
            BrainData brainData = (BrainData)data;
            List<Guid>? selectedEntities;

            // Selections count only when they are requested and non-empty. Otherwise null is
            // passed to the conversion, which is the same as not using selections.
            if (useSelections && brainData.Selection.SelectedEntities.Count > 0)
            {
                selectedEntities = new List<Guid>(brainData.Selection.SelectedEntities);
            }
            else
            {
                selectedEntities = null;
            }

            progress.CurrentFileNumber = ExportFileNumber.One;
            progress.Percent = 20;
            progress.TotalFileCount = ExportFileNumber.Two;
            progress.StatusText = Localizer.GetText(DecodeString("IkjNZ[rT%'=>N7\u001C\u0010\u000Câøøöø", "Aô\u0010ÅñÞñ@"), 0, false);
            ModuleProgram.ProgressReporter.Report(progress);

            QuickChatExport.QuickChatBrain quickChatBrain = brainData.ExportToQuickChatBrain(selectedEntities, false).Item;

            progress.Percent = 50;
            progress.StatusText = Localizer.GetText(DecodeString("ÐäÓÅÃÌû¯¬¸´\u0085Ç³\u0096\u0092exxzV@^Pv,)!;\u0013\u000B\u0007\u000F", "\u0003~¤oD$\u00ADoê"), 0, false);
            ModuleProgram.ProgressReporter.Report(progress);

            // Both cancellation checks return before anything is written, so a cancelled export
            // leaves no file behind.
            if (ct.IsCancellationRequested)
                return ExportDataResponse.FromFailure(Localizer.GetText(DecodeString("", "y70\u000EüÅ«\u0089"), 0, false));

            BrainQuickChatDocument document = new(data, quickChatBrain);
            document.CreateSearchDocument();

            progress.Percent = 80;
            progress.StatusText = Localizer.GetText(DecodeString("\u000F)(0\u0014\u00190\u0012ãåÿð°öÍÅÓ¯¯", "$\u0083í´vvHÈ¶"), 0, false);
            ModuleProgram.ProgressReporter.Report(progress);

            if (ct.IsCancellationRequested)
                return ExportDataResponse.FromFailure(Localizer.GetText(DecodeString("\u000E*)\u000F\u0015\u001A1\u0015âæþÿ±åÌÚØ§¥¼²º", "³2W\u000E\u0005ñmÙÛv"), 0, false));

            // outputDirectory is used as the file path itself and is not combined with a file
            // name. Any existing file at that path is replaced, and the UTF8Encoding writes no
            // byte order mark.
            File.WriteAllText(outputDirectory, document.GetText(true), new UTF8Encoding());

            //All done
            return ExportDataResponse.FromSuccess(null);
        }
        catch (Exception ex)
        {
            // Logs the full exception text, then returns a failure whose message is a localized
            // text joined to ex.Message by a decoded separator.
            _logger.LogCritical(LogMessage.Create(DecodeString("¶\u0088pfb7zP^ZT&h*.-\u000B\u0019\u0006C\u00A0", "ð-9\u009C\u008B0¯\u000B") + $"{ex}"));

            return ExportDataResponse.FromFailure(Localizer.GetText(DecodeString("", ""), 0, false) + DecodeString("È", "WäÝ¨ñè3¼x") + ex.Message);
        }
    }

    /// <summary>
    /// Uses the same XOR routine as the other exporters: the seed is the sum of the first four key
    /// characters, and position i uses the mask (seed + 7 × i) mod 255.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char value = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((value + i * 7) % 255));
        return new string(chars);
    }

}
