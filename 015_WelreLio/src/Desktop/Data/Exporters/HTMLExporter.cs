/*
 * Exports brain data as HTML. An HtmlExportService writes a zip archive into the output directory,
 * and the archive is then unpacked in place and deleted. Progress is reported after the archive is
 * written and again at the end, with status text fetched through Localizer.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio.Core;
using WelreLio.Desktop.Data_Exchange;
using WelreLio.Sys;

namespace WelreLio.Desktop.Data.Exporters;

using Data = IBrainData;

public class HTMLExporter : IBrainDataExporter
{
    public string Name => DecodeString("jNM+9&<\u0012I$\u0006\u0013íÌøôúÕ", "YPV/u¨¹å");

    public bool SupportsSelections => false;

    public bool SupportsOptions => true;

    public string? OptionsXamlID => null;

    public HTMLExporter() : base() { }

    public ExportDataResponse ExportBrainData(Data data, Guid brainID, string outputDirectory, bool useSelections, CancellationToken ct, IBrainDataExportProgress progress)
    {
        Directory.CreateDirectory(outputDirectory);

        string outputFilename = Path.Combine(outputDirectory, brainID.ToString() + DecodeString("^.äåÿ¸ÿÖÑ", "k\u0084Õ\u00AD¾K\u0083UÑ"));

        // The data is cast to BrainData, so any other IBrainData implementation throws an
        // InvalidCastException here. The archive is named after the brain ID.
        ModuleProgram.Services.GetService<HtmlExportService>().ExportHTMLToFile(((BrainData)data).BrainAccess.BrainInfo, outputFilename, true, progress);
        progress.StatusText = Localizer.GetText(DecodeString("", "Ñët>\u001C«à"), 0, false);
        ModuleProgram.ProgressReporter.Report(progress);

        // The archive is unpacked next to itself and then removed, so only its extracted contents
        // remain in outputDirectory.
        ZipUtilities.ExtractZipFile(outputFilename, outputDirectory, false);
        File.Delete(outputFilename);

        progress.StatusText = Localizer.GetText(DecodeString("©\u008B\u008Am{dSwD@\\]o\r7&2\u0016\u001F1\u0016í÷âðèÆ", "à\u0088,W\u000BÑ"), 0, false);
        ModuleProgram.ProgressReporter.Report(progress);

        return ExportDataResponse.FromSuccess(null);
    }

    private static string DecodeString(string text, string key)
    {
        char value = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((value + i * 7) % 255));
        return new string(chars);
    }

}
