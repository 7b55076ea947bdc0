/*
 * Handles beautifying and rewriting of cell text for a sheet. RegisterBeauty first removes a
 * line-break part from the given cells. It then picks one path: a menu in query mode, a command
 * built and run at once in comment mode, a background AI request, or the beauty menu as a
 * fallback. ConvertCodes and SwitchFontToSysDefault share one pattern: each gathers replacements
 * for the codes found in a string, then applies them all in one MakeCode call. GetLineLevels and
 * MakeMarkDownCode are standalone text helpers.
 */
namespace Ixlerio;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio.IxlerioBase.IxlerioBase_Extensions;
using Ixlerio.IxlerioBase.IxlerioBase_GUI;
using Ixlerio.CalsaVia.CalsaVia_Ext;
using WelreLioTool_Sys;
using WelreLioTool_Sys.Logging;

public partial class IxlerioSheet
{
    /// <summary>
    /// Both flags come out true for mixed text, and maxLevel stays 0 when no line has a level.
    /// </summary>
    private void GetLineLevels(string text, out bool hasLeveledLines, out bool hasPlainLines,
        out string[] lines, out int maxLevel)
    {
        hasLeveledLines = false;
        hasPlainLines = false;
        // Splitting on '\n' alone keeps any '\r' at the end of each line, and an empty line stays
        // in the array, so "a\n\nb" gives three lines.
        lines = text.Split('\n', StringSplitOptions.None);
        maxLevel = 0;
        foreach (var line in lines)
        {
            if (SysColorfulCodeCell.TryGetLevel(line, out var level))
            {
                hasLeveledLines = true;
                maxLevel = Math.Max(maxLevel, level);
            }
            else
            {
                hasPlainLines = true;
            }
        }
    }

    public void RegisterBeauty(List<IxlerioSheetCallableCell> cellCollectionList)
    {
        // First() throws if GetAllCells returns no cells, while FirstOrDefault yields null when
        // the first cell has no line-break part.
        var newLine = _x_xxxxx_x__x____xx_x___.MoebiusGUIInAtlas
            .GetAllCells(_xx__xxx_xxxxx____x_x_x, false, false, false)
            .First().Parts
            .FirstOrDefault(part => part.IsLineBreak);
        _x_xxxxx_x__x____xx_x___.MoebiusGUIInAtlas.RemoveFromCellsAndTrace(cellCollectionList, newLine);

        // Query mode wins over every other branch and returns before the list is indexed.
        if (IsQueryMode(_xx__xxx_xxxxx____x_x_x))
        {
            RunWithOrganizer(null, (organizer, _) =>
            {
                organizer.MoebiusGUIInAtlas.ShowBeautyMenu(cellCollectionList, organizer.MoebiusAppState);
            });
            return;
        }

        // From here on the list must hold at least one cell, or the indexer throws.
        var firstCell = cellCollectionList[0];
        var firstCellSourceText = firstCell.ToRealFormatString(false, false);

        string? commentStart;

        // The comment-mode path needs all five checks, including a single selected cell. It wraps
        // the Beautify result and the cell's source text into one command and runs it
        // synchronously.
        if (IxlerioSheetPlainString.IsDesktop && _x_xxxxx_x__x____xx_x___.MoebiusAppState.IsCommentMode
            && IxlerioText.IsPlainText(firstCellSourceText)
            && _x_xxxxx_x__x____xx_x___.IsCommentStart(_x_xxxxx_x__x____xx_x___.MoebiusAppState.MoebiusAppSettings,
                _x_xxxxx_x__x____xx_x___.MoebiusAppState.CommentStart)
            && cellCollectionList.Count == 1)
        {
            var fromBean = IxlerioSheetPlainString.Beautify(
                _x_xxxxx_x__x____xx_x___.MoebiusAppState.MoebiusAppSettings,
                _x_xxxxx_x__x____xx_x___.MoebiusAppState.CommentStart, false);
            commentStart = firstCellSourceText;
            var command = DecodeString("ù", "ÃhB4·ÕXf\u00A0Á\u0019é") + fromBean
                + DecodeString("ò\u009E", "z\u007FÒâ;\u001F") + commentStart
                + DecodeString("\u0094", "²ÐÔe\u008Aù\u001Cz");
            _x_xxxxx_x__x____xx_x___.JustExecuteCommand(command, out _, false);
            return;
        }
        
        // The AI path mirrors the comment-mode checks, except that comment mode must be off and
        // the AI settings must be complete.
        if (IxlerioSheetPlainString.IsDesktop && !_x_xxxxx_x__x____xx_x___.MoebiusAppState.IsCommentMode
            && IxlerioText.IsPlainText(firstCellSourceText)
            && IxlerioAiSettings.IsAiSettingsComplete
            && cellCollectionList.Count == 1)
        {
            // The app state is read once here, so the background task builds its command from the
            // object taken at call time.
            var appState = _x_xxxxx_x__x____xx_x___.MoebiusAppState;
            ParseCellText(firstCellSourceText, out _, out _, false);
            // RegisterBeauty returns before the AI answer arrives. Completion is signalled only
            // through BettifyRegistered.
            Task.Run(async () =>
            {
                try
                {
                    var aiResult = await WelreLioTool_Sys.AiDifyTool.AiAsk(
                        firstCellSourceText, 1000);
                    // A null or empty answer runs no command, yet the finally block still raises
                    // the event.
                    if (!string.IsNullOrEmpty(aiResult))
                    {
                        aiResult = NormalizeAiResult(aiResult);
                        var command = DecodeString("\u009D", "z\u0015cÓ\u0008â×è¢") + aiResult
                            + DecodeString("¼À", "") + firstCellSourceText
                            + DecodeString("\u008B", "h\\3ª\u001C$\u0085>#");
                        var path = WelreLioTool_Sys.AiDifyTool.AiGetPathAfterProcess(
                            firstCellSourceText, out var debugInfo);
                        // If a path comes back and debugInfo matches either accepted value, the
                        // command is rebuilt to include the cell reference for that path.
                        // Otherwise the first command is used.
                        if (path is { } && (DecodeString("IXK19}8\u0004", "¾\u009AÁ\u0015À<±b").Equals(debugInfo)
                            || DebugInfo.DebugInfo_NoneHasFunction.Equals(debugInfo)))
                        {
                            var pathCell = IxlerioText.ToCellReference(path);
                            command = DecodeString("\u009Dì\u008F", "m._ËÄ\u0087A\u0097t") + aiResult
                                + DecodeString("9C", "ó\u001Anç8") + pathCell
                                + DecodeString("õ¾Â", "Ä9tjÝZEâ\u009D=Ûq") + firstCellSourceText
                                + DecodeString("m", "\u008Efée½3");
                        }

                        ExecuteAiCommand(appState.MoebiusAppSettings.SheetDic,
                            appState.MoebiusAppSettings.BeanDic, firstCellSourceText, command);
                    }
                }
                catch (Exception e)
                {
                    // Nothing awaits this task, so exceptions are logged here instead of reaching
                    // the caller.
                    _x___xxx_x__xxxx_x__.LogError(LogText.Format("AI error " + $"{e}"), 7008);
                }
                finally
                {
                    // This runs on success, on an empty answer and after an exception, on a
                    // thread-pool thread.
                    BettifyRegistered?.Invoke(this, EventArgs.Empty);
                }
            });
            return;
        }

        // Reached for multi-cell selections outside query mode and whenever neither single-cell
        // path applies.
        _x_xxxxx_x__x____xx_x___.MoebiusGUIInAtlas.ShowBeautyMenu(cellCollectionList,
            _x_xxxxx_x__x____xx_x___.MoebiusAppState);
    }

    /// <summary>
    /// Each code is looked up as a color, then a formula, then a limited code, and the first match
    /// wins. If none matches, the source is cut at the first marker and the value is taken from the
    /// last marker onward. Only codes whose conversion differs from their source are queued for
    /// replacement.
    /// </summary>
    private string ConvertCodes(string str, CodeStyle style)
    {
        var codesCollection = new List<Sys_ColorfulCodeCell>();
        SysColorfulCodeCell.GetAllCodes(str, (tTotalLocationOrder, cCodeSource) =>
        {
            var isKnown = IxlerioText.TryGetColorCode(cCodeSource, out var codeValue);
            if (!isKnown)
            {
                isKnown = IxlerioText.TryGetFormulaCode(cCodeSource, out codeValue);
            }

            if (!isKnown)
            {
                isKnown = IxlerioText.TryGetLimitedCode(cCodeSource, 1000, out codeValue);
            }

            if (!isKnown)
            {
                var index = cCodeSource.IndexOf(DecodeString("ä", "Ç\u008C\u008Cæ.\u000Cñg<"));
                if (index != -1)
                {
                    cCodeSource = cCodeSource.Remove(index);
                }

                index = cCodeSource.LastIndexOf(DecodeString("Þ", "ÚÕ<\u0004"));
                if (index != -1)
                {
                    codeValue = cCodeSource.Substring(index);
                }
            }

            var newCode = ConvertCode(cCodeSource, style, isKnown, codeValue, out _, OnCodeConverted);
            if (newCode != cCodeSource)
            {
                codesCollection.Add(new Sys_ColorfulCodeCell(tTotalLocationOrder, cCodeSource.Length, newCode));
            }
        });
        // All queued replacements are applied in one pass at their recorded positions.
        str = Sys_ColorfulCodeCell.MakeCode(str, codesCollection);
        return str;
    }

    /// <summary>
    /// Every code reported by GetCodes is replaced with an empty string, so the codes are removed
    /// from the text.
    /// </summary>
    private string SwitchFontToSysDefault(string str)
    {
        var codesCollection = new List<Sys_ColorfulCodeCell>();
        SysColorfulCodeCell.GetCodes(str, (tTotalLocationOrder, cCodeSource) =>
        {
            codesCollection.Add(new Sys_ColorfulCodeCell(tTotalLocationOrder, cCodeSource.Length, ""));
        });
        str = Sys_ColorfulCodeCell.MakeCode(str, codesCollection);
        return str;
    }

    /// <summary>
    /// Collapses a link whose text equals its target, such as "[abc](abc)". Here the length is 10,
    /// halfLength is 3 and rightStarter is 6. The brackets sit at 0, 4, 5 and 9, and both parts are
    /// "abc", so "abc" is returned. The even length above 8 means both halves are equal in size and
    /// at least 3 characters long. Any other input, such as "[ab](cd)", is returned unchanged.
    /// </summary>
    private string MakeMarkDownCode(string str)
    {
        if (str.Length > 8 && str.Length % 2 == 0)
        {
            var halfLength = str.Length / 2 - 2;
            var leftStarter = 1;
            var rightStarter = str.Length / 2 + 1;
            if (str[leftStarter - 1] == '[' && str[rightStarter - 1] == '('
                && str[leftStarter + halfLength] == ']' && str[rightStarter + halfLength] == ')')
            {
                var leftPart = str.Substring(leftStarter, halfLength);
                var rightPart = str.Substring(rightStarter, halfLength);
                if (leftPart == rightPart)
                {
                    return leftPart;
                }
            }
        }

        return str;
    }
}
