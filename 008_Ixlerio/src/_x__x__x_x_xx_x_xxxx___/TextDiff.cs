using DiffPlex;
using DiffPlex.Chunkers;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___ {
    public class TextDiff {
        public static string ___x_x__x___xx_____xxxx_(string oldText, string newText, string insertStart, string insertEnd, string deleteStart, string deleteEnd) {
            oldText = NormalizeOldText(oldText, newText);
            StringBuilder b = new StringBuilder();
            SideBySideDiffModel back = SideBySideDiffBuilder.Diff(new Differ(), oldText, newText, false, false, new LineChunker(), new WordChunker());
            for (int i = 0; i < back.OldText.Lines.Count; i++) {
                DiffPiece piece = back.OldText.Lines[i];
                if (piece.SubPieces.Count == 0) {
                    if (!string.IsNullOrEmpty(piece.Text)) {
                        b.Append(piece.Type == ChangeType.Deleted ? deleteStart : "");
                        b.Append(piece.Text);
                        b.Append(piece.Type == ChangeType.Deleted ? deleteEnd : "");
                    }
                    DiffPiece piece2 = back.NewText.Lines[i];
                    if (piece.Type == ChangeType.Imaginary && !string.IsNullOrEmpty(piece2.Text)) {
                        b.Append(piece2.Type == ChangeType.Inserted ? insertStart : "");
                        b.Append(piece2.Text);
                        b.Append(piece2.Type == ChangeType.Inserted ? insertEnd : "");
                    }
                    if (i < back.OldText.Lines.Count - 1) {
                        b.Append('\n');
                    }
                }
                else {
                    bool flag = false;
                    int num = -1;
                    for (int j = 0; j < piece.SubPieces.Count; j++) {
                        DiffPiece piece3 = piece.SubPieces[j];
                        if (flag) {
                            string text = "";
                            if (piece3.Type == ChangeType.Deleted || piece3.Type == ChangeType.Imaginary) {
                                if (j == piece.SubPieces.Count - 1) {
                                    flag = false;
                                    b.Append(piece3.Text);
                                    if (b.ToString().EndsWith(deleteStart)) {
                                        b.Remove(b.ToString().LastIndexOf(deleteStart, System.StringComparison.InvariantCulture), deleteStart.Length);
                                    }
                                    else {
                                        b.Append(deleteEnd);
                                    }
                                    for (int k = num; k <= j; k++) {
                                        text += back.NewText.Lines[i].SubPieces[k].Text;
                                    }
                                    if (string.IsNullOrEmpty(text)) {
                                        continue;
                                    }
                                    b.Append(insertStart);
                                    b.Append(text);
                                    b.Append(insertEnd);
                                    continue;
                                }
                            }
                            else if (!(piece3.Text == Decode("-", "r¤,ÉÖ@\u009C\u0010¹×")) || j + 1 >= piece.SubPieces.Count || piece.SubPieces[j + 1].Type != ChangeType.Deleted) {
                                flag = false;
                                if (b.ToString().EndsWith(deleteStart)) {
                                    b.Remove(b.ToString().LastIndexOf(deleteStart, System.StringComparison.InvariantCulture), deleteStart.Length);
                                }
                                else {
                                    b.Append(deleteEnd);
                                }
                                for (int l = num; l < j; l++) {
                                    text += back.NewText.Lines[i].SubPieces[l].Text;
                                }
                            }
                            if (!string.IsNullOrEmpty(text)) {
                                b.Append(insertStart);
                                b.Append(text);
                                b.Append(insertEnd);
                            }
                            b.Append(piece3.Text);
                        }
                        else {
                            if (piece3.Type == ChangeType.Deleted || piece3.Type == ChangeType.Imaginary) {
                                flag = true;
                                num = j;
                                b.Append(deleteStart);
                            }
                            b.Append(piece3.Text);
                        }
                    }
                    if (i < back.OldText.Lines.Count - 1) {
                        b.Append('\n');
                    }
                }
            }
            return b.ToString().Trim();
        }

        private static string NormalizeOldText(string oldText, string newText) {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < System.Math.Min(oldText.Length, newText.Length); i++) {
                if (oldText[i] == newText[i]) {
                    b.Append(oldText[i]);
                }
                else {
                    if (oldText[i] == '\n') {
                        i++;
                    }
                    b.Append(oldText.Substring(i));
                    break;
                }
            }
            if (oldText.Length > newText.Length && oldText.StartsWith(newText, System.StringComparison.Ordinal)) {
                b.Append(oldText.Substring(newText.Length));
            }
            return b.ToString();
        }

        public static string _xxxx_xxx_xx__x_x__xxxxx(string oldText, string newText, string insertPrefix, string deletePrefix, out Dictionary<int, ChangeType> lineTypes) {
            lineTypes = new Dictionary<int, ChangeType>();
            DiffPaneModel back = InlineDiffBuilder.Diff(oldText, newText);
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < back.Lines.Count; i++) {
                DiffPiece piece = back.Lines[i];
                lineTypes.Add(i, piece.Type);
                switch (piece.Type) {
                    case ChangeType.Inserted:
                        b.Append(insertPrefix + Decode("Ã", "ü÷8¶äò_>ýX") + piece.Text + Decode("º", "G¨çØ)\u00A0gC"));
                        break;
                    case ChangeType.Deleted:
                        b.Append(deletePrefix + Decode("ü", "") + piece.Text + Decode("ö", "9fX\u0005\u001A½¨9sÊ"));
                        break;
                    default:
                        b.Append(Decode("þ", "") + piece.Text + Decode("e", "¤\u0088ôM"));
                        break;
                }
            }
            return b.ToString();
        }

        public static Tuple<string, string> ___x_xx__x_xxx_xx_x_x_x_(string oldText, string newText, string insertPrefix, string deletePrefix, out Dictionary<int, ChangeType> oldLineTypes, out Dictionary<int, ChangeType> newLineTypes) {
            oldLineTypes = new Dictionary<int, ChangeType>();
            newLineTypes = new Dictionary<int, ChangeType>();
            SideBySideDiffModel back = SideBySideDiffBuilder.Diff(oldText, newText);
            StringBuilder b0 = new StringBuilder();
            for (int i = 0; i < back.OldText.Lines.Count; i++) {
                DiffPiece piece = back.OldText.Lines[i];
                oldLineTypes.Add(i, piece.Type);
                switch (piece.Type) {
                    case ChangeType.Inserted:
                        b0.Append(insertPrefix + Decode("©", "þ|\u0095xÞ<") + piece.Text + Decode("ÿ", "¥a\u0080n9Ùô#"));
                        break;
                    case ChangeType.Deleted:
                        b0.Append(deletePrefix + Decode("!", "öÈ\u0001@\u0089") + piece.Text + Decode("x", "\u009C6=bÕä\tÒ"));
                        break;
                    default:
                        b0.Append(Decode("\u0093", "") + piece.Text + Decode("Ä", "ã\u0004\u0090V\\. 5Ê÷"));
                        break;
                }
            }
            StringBuilder b1 = new StringBuilder();
            for (int i = 0; i < back.NewText.Lines.Count; i++) {
                DiffPiece piece = back.NewText.Lines[i];
                newLineTypes.Add(i, piece.Type);
                switch (piece.Type) {
                    case ChangeType.Inserted:
                        b1.Append(insertPrefix + Decode("&", "V×Ë\u000C*Q\u0011") + piece.Text + Decode("\n", "I=¿¹\n}Æ\u000Bé\u0007AK"));
                        break;
                    case ChangeType.Deleted:
                        b1.Append(deletePrefix + Decode("È", "¤)ö$É@\u00A0\u0099") + piece.Text + Decode("ß", ""));
                        break;
                    default:
                        b1.Append(Decode("k", "\u0006Îzû\u0011Ó") + piece.Text + Decode("B", "xÁ$éµ\u0006\u001B"));
                        break;
                }
            }
            return new Tuple<string, string>(b0.ToString(), b1.ToString());
        }

        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
