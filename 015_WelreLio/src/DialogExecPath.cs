/*
 * Edits the current board's list of named commands, shown as rows that each hold a name entry, a
 * command entry and a delete button, and writes the list back to
 * Globals.Board.currentBoardExecPathCollData. The rows live in _pathVbox, which is built from the
 * stored list or from boardExecPathData.defaultColl and then packed into _vbox by resetPackStart.
 * Save, add and delete all find a row's widgets by child position (0 name, 1 command, 2 delete
 * button), so the order in which a row is packed must not change. Saving first checks every row
 * and warns without closing if any command lacks boardExecPathData.splitString1; otherwise it
 * keeps the complete rows, stores them, persists through _win and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using WelreLio.Sys;
using Xwt;

namespace WelreLio
{
    public class DialogExecPath : DialogBase
    {
        /// <summary>
        /// _maxPath caps how many rows the add button will create; rows loaded from a collection
        /// are not counted against it.
        /// </summary>
        const int _width = 560, _labelWidth = 100, _exePathWidth = 400, _maxPath = 12;
        Brain _brain;
        TextEntry _cmdLine;
        Preference _win;
        VBox _vbox, _pathVbox;
        HBox _hboxLine;
        HBox _hboxButtons;

        string _labelCommand = Helper._Translate("", 0, false);
        string _captionCommand = Helper._Translate(_("qU\"&>?q1\u0008\u0016(çèâôöáÅÒÖ®¯á\u0098¼\u0089\u008E", ".)Æ\u0017v\u000EÌG"), 0, false);
        string _labelPath = "";
        string _captionPath = Helper._Translate(_("dNOYS$d\u0006==5\u0008\u0015\tááÔþÿÉÃÔ\u0094\u0080¬«\u0098¸\u0093", "¹úrø\u0099"), 0, false);
        string _captionDefault = Helper._Translate(_("\u0007#040\u0001C#\u001EàÚõöìÆÄ÷Ó\u00A0¤\u00A0±ó¶\u008E\u0081\u009Cu", ""), 0, false);

        public DialogExecPath(Brain brain, Preference win)
        {
            _brain = brain;
            _win = win;
            WindowInit();
        }
        
        void WindowInit()
        {
            Title = Helper._Translate(_("", "Ö(W\u008E\u0002þ<o«ñW¿d"), 0, false);
            
            //Command Line
            _cmdLine = new inputBox{Text=_brain.CurrentBoard.Name};
            // Only save closes the dialog on success; escape is wired by the base class.
            _addSaveAction(()=>save());
            _addEscape();

            _hboxLine = new HBox();
            var l0 = new labelEx(_captionCommand){WidthRequest = _labelWidth};
            var l1 = new labelEx(_labelCommand);
            _hboxLine.PackStart(l0);
            _hboxLine.PackStart(l1);
            // Must run before resetPackStart, which packs whatever _pathVbox currently refers to.
            initPathDataFromColl(Globals.Board.currentBoardExecPathCollData);

            //列表初始化
            _hboxButtons = new HBox();
            var btnToEdit = new buttonEx(_captionPath);
            // Buttons are themed through the preference window only when plugin theme settings are
            // enabled.
            if(GlobalConf.enablePluginThemeSetting)
                _win.customColorDesignForControls(btnToEdit);// ★ btn color
            btnToEdit.Clicked += (_, __) => buttonClickActionToEditPath();
            _hboxButtons.PackStart(btnToEdit);

            var btnTodefault = new buttonEx(_captionDefault);
            if(GlobalConf.enablePluginThemeSetting)
                _win.customColorDesignForControls(btnTodefault);// ★ btn color
            btnTodefault.Clicked += (_, __) => buttonClickActionBackToDefault();
            _hboxButtons.PackStart(btnTodefault);

            _vbox = new VBox();
            
            resetPackStart();

            //窗体设计
            Content = _vbox;
            Width = _width;
            Shown += (sender, args) => _cmdLine.SetFocus();
        }

        /// <summary>
        /// Always starts a fresh VBox, so rows from an earlier call are dropped rather than merged;
        /// the caller must repack _vbox to show the new box.
        /// </summary>
        void initPathDataFromColl(List<boardExecPathData> paths)
        {
            _pathVbox = new VBox();
            foreach (var item in paths)
            {
                initPathData(item);
            }
        }

        /// <summary>
        /// Clearing first is needed because _pathVbox may have been replaced; repacking keeps the
        /// order command line, rows, buttons.
        /// </summary>
        void resetPackStart()
        {
            WidgetHelper.ClearBox(_vbox);
            _vbox.PackStart(_hboxLine);
            _vbox.PackStart(_pathVbox);
            _vbox.PackStart(_hboxButtons);
        }

        /// <summary>
        /// Runs two passes over the same rows: the first only validates, the second builds the
        /// list, so nothing is stored unless every row passes.
        /// </summary>
        void save()
        {
            List<boardExecPathData> execPathCollData = new List<boardExecPathData>();
            List<string> allWrongCmdName = new List<string>();
            bool haveNoWrongName = true;

            for (int i = 0; i < _pathVbox.Children.Count(); i++)//每个Widget即每个boardExecPathData
            {
                var items = ((HBox)_pathVbox.Children.ToArray<Widget>()[i]).Children.ToArray<Widget>();
                var btnName = ((TextEntry)items[0]).Text;
                var exePath = ((TextEntry)items[1]).Text;
                // Blank rows also fail here, since an empty command cannot contain the separator.
                if (!exePath.Contains(boardExecPathData.splitString1))
                {
                    // A nameless row is reported by a fallback label plus its 1-based position, so
                    // the third row shows index 3.
                    var newName = btnName == "" ? (_("8\u0012ìì°", "Button(n°") + (i + 1).ToString()) : btnName;
                    allWrongCmdName.Add(newName); //发送到错误名表里
                }
            }

            haveNoWrongName = true;
            if (allWrongCmdName.Count > 0)
            {
                //显示错误
                string errMsg = Helper._Translate(_("YMJ^V'i\u00190>0\u000F\u0010\n\u001CîÉýúÎÆ×\u0099ó¬¿\u00A0³\u008F\u008F»\u0097\u008FbigJSGBFI", "@\u0099Ã\u007F\\zà"), 0, false) + _("D", "");
                // The separator goes between names only, so two bad rows give first, separator,
                // second with none at the ends.
                for (int j = 0; j < allWrongCmdName.Count; j++)
                {
                    if (j != 0)
                    {
                        errMsg += _("©¬", "\u009AÓ\\ºË\u0008QS");
                    }
                    errMsg += allWrongCmdName[j];
                }
                Globals.MessageBox.ShowWarning(Helper._Translate(_("\u0087£°´°\u0081Ã£\u009EaYtymEEpR#%?0p(\u0005\0\tèæèÂüÖÌ×Í\u0094®º¹¹", "LL;ïÓaW\u001A¾÷\u008FR2/L\u00A0"), 0, false), errMsg);
                haveNoWrongName = false;
            }

            // On a warning the dialog stays open so the user can correct the rows.
            if (haveNoWrongName)
            {
                for (int i = 0; i < _pathVbox.Children.Count(); i++)
                {
                    var items = ((HBox)_pathVbox.Children.ToArray<Widget>()[i]).Children.ToArray<Widget>();
                    var btnName = ((TextEntry)items[0]).Text;
                    var exePath = ((TextEntry)items[1]).Text;

                    // Rows with an empty name or empty command are dropped silently rather than
                    // saved.
                    if (btnName != "" && exePath != "")
                    {
                        // Ordinal prefix checks; a command starting with neither prefix gets one
                        // inserted at position 0.
                        if (!exePath.StartsWith(_("ÇÂÉ´ñýö", "ñ¨\u0010\u0005¼"), StringComparison.Ordinal) && !exePath.StartsWith(_("", ""), StringComparison.Ordinal))
                        {
                            exePath = exePath.Insert(0, _("CFM0}az", ":<ëÈ±\u000B"));
                        }

                        execPathCollData.Add(new boardExecPathData(btnName, exePath));
                    }
                }

                // Replaces the whole stored list, then persists it, then closes, in that order.
                Globals.Board.currentBoardExecPathCollData = execPathCollData;

                _win.saveCurrentDataToCxml();
                Close();
            }
        }

        /// <summary>
        /// Each delete handler captures its own row box, so clicking removes exactly that row.
        /// </summary>
        void initPathData(boardExecPathData iiii)
        {
            HBox _pathHbox = new HBox();
            TextEntry _text1 = new inputBox { Text = iiii.commandDestName }; ;
            _pathHbox.PackStart(_text1);
            TextEntry _text2 = new inputBox { Text = iiii.commandString, WidthRequest= _exePathWidth };
            _pathHbox.PackStart(_text2);
            _pathVbox.PackStart(_pathHbox);

            //添加删除按钮.
            var _iiBtn = new inRowButton(_labelPath, null) { VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24 };
            _pathHbox.PackStart(_iiBtn);
            _iiBtn.Clicked += (_, __) =>
            {
                deleteLine(_pathHbox);
                return;
            };
        }

        /// <summary>
        /// When exactly one row exists its delete button may have been disabled by deleteLine, so
        /// it is re-enabled before a second row is added.
        /// </summary>
        void buttonClickActionToEditPath()
        {
            if (_pathVbox.Children.Count() == 1)
            {
                var items = ((HBox)_pathVbox.Children.ToArray<Widget>()[0]).Children.ToArray<Widget>();
                ((inRowButton)items[(2)]).Sensitive = true;
            }
            //添加新项           
            if (_pathVbox.Children.Count() < _maxPath)
            {
                HBox _pathHbox = new HBox();
                TextEntry _text1 = new inputBox { Text = "" }; ;
                _pathHbox.PackStart(_text1);
                TextEntry _text2 = new inputBox { Text = "", WidthRequest= _exePathWidth };
                _pathHbox.PackStart(_text2);
                _pathVbox.PackStart(_pathHbox);

                //添加删除按钮.
                var _iiBtn = new inRowButton(_labelPath, null) { VerticalPlacement = WidgetPlacement.Center, MinWidth = 24, MinHeight = 24 };
                _pathHbox.PackStart(_iiBtn);
                _iiBtn.Clicked += (_, __) =>
                {
                    deleteLine(_pathHbox);
                    return;
                };
            }
        }

        /// <summary>
        /// Removes and disposes the row, then shrinks the window; if one row remains its delete
        /// button is disabled so the last row cannot be removed by its button.
        /// </summary>
        void deleteLine(HBox _hb)//删除方法函数
        {
            _pathVbox.Remove(_hb);
            _hb.Dispose();
            heightRecalc();
            if (_pathVbox.Children.Count() == 1)
            {
                var items = ((HBox)_pathVbox.Children.ToArray<Widget>()[0]).Children.ToArray<Widget>();
                ((inRowButton)items[(2)]).Sensitive = false;
            }
        }

        /// <summary>
        /// Rebuilds the rows from the default collection, discarding unsaved edits, then repacks
        /// and resizes.
        /// </summary>
        void buttonClickActionBackToDefault()
        {
            initPathDataFromColl(boardExecPathData.defaultColl);
            resetPackStart();
            heightRecalc();
        }

        void heightRecalc()
        {
            // Window height follows the content box's requested height.
            Height = _vbox.HeightRequest;
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, so the key needs at least four;
        /// each character is XORed with (seed + 7·i) mod 255, for example seed 300 gives 45 at i =
        /// 0 and 59 at i = 2. Applying it again with the same key restores the input.
        /// </summary>
        static string _(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
