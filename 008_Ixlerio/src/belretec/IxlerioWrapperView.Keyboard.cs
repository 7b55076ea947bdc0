/*
 * Copies editor content to the clipboard and pastes clipboard content back, working through an
 * organizer reached from the wrapper view. The copy path picks a format and gathers either the
 * word at the caret or the selection. For a rich copy it builds scene documents, copies their
 * image files to new unique names, and hands text, HTML, an image path or a bitmap to the wrapper
 * view. The paste path tries raw-text handling, then scene documents from the clipboard, a file
 * list, outside text and a bitmap, and finally plain text. A small string routine turns encoded
 * literals into the markers and separators these paths search for.
 */
using Ixlerio._x_xx_x_xx_xx__x__xxxxx;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Newtonsoft.Json;
using NLog;
using SkiaSharp;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Ixlerio.belretec
{
	/// <summary>
	/// Represents an input event to Ixlerio.
	/// </summary>
	public class __x_xx___xxx___x_xx_xx_
	{
		/// <summary>
		/// Supplied at construction; every clipboard read and write, and the organizer itself, goes
		/// through it.
		/// </summary>
		readonly IIxlerioWrapperView _wrapperView;

		/// <summary>
		/// Read from the wrapper view on each use, so it follows whatever organizer the view holds
		/// at that moment rather than one captured at construction.
		/// </summary>
		IIxlerioOrganizer Organizer
		{
			get
			{
				return _wrapperView._xxxxxxx_x___xx_x_xx_x__;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Ixlerio.IxlerioWrapper.IxlerioWrapperView.KeyPressEvent"/> class.
		/// </summary>
		public __x_xx___xxx___x_xx_xx_(IIxlerioWrapperView wrapperView)
		{
			_wrapperView = wrapperView;
		}
		

		/// <summary>
		/// Copies the selection, if there is one.
		/// </summary>
		public bool _xxxx___x_x_x____x__()
		{
			// Acts only when the selection flag on the organizer state is set. It copies in the
			// default format, calls the organizer with three flags and returns true; otherwise
			// nothing is copied and it returns false.
			if (Organizer._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x)
			{
				__x_x__x__x___xxxx_xx(_xxx_x__xx_xxxxx_x__xx_x._x__xxx_xxx_xx_____x__x_);
				Organizer._xx_xx___xxxxx___x_xxx(true, false, true);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Copies the selection, or the word at the caret, in the requested format.
		/// </summary>
		public bool __x_x__x__x___xxxx_xx(_xxx_x__xx_xxxxx_x__xx_x copyType = _xxx_x__xx_xxxxx_x__xx_x._x__xxx_xxx_xx_____x__x_)
		{
			// A special range between the selection's two positions forces the format chosen here,
			// overriding the caller's copyType; the out value is discarded.
			var isSpecialRange = Organizer.__xx__x_x_x_x_xx__x_x._x_xx___xx_xx__x_x__x__(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, Organizer._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out _);
			if (isSpecialRange)
			{
				copyType = _xxx_x__xx_xxxxx_x__xx_x._x_x_x_xx___x__xx___xxx_;
			}

			// Looks up the word at the caret. When nothing is selected and a word is found, that
			// word is copied instead; when neither holds, the method returns false without
			// touching the clipboard.
			Organizer._x_xxxx__xx___x_xxx__xx_(Organizer._xx_xxx_x__xx_x__x_x___x._x___xxx__x____xxx___xxx, out var innerWord, out var word, out var wordStart, out var _);
			var copyWord = !Organizer._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x && word != null;

			if (!(Organizer._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x || copyWord))
			{
				return false;
			}

			string text;
			if (copyWord)
			{
				text = word;
			}
			else if (Organizer._x___xx__xxxx___x_xx_xx)
			{
				// Text comes from a dedicated organizer call, and a default-format request is
				// switched to the format that the final switch sends as text alone.
				text = Organizer._x_xxx____x_x____xx__x_x();
				if (copyType == _xxx_x__xx_xxxxx_x__xx_x._x__xxx_xxx_xx_____x__x_)
				{
					copyType = _xxx_x__xx_xxxxx_x__xx_x._x_x_x_x_x___xx___xxx_x_;
				}
			}
			else
			{
				var start = Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_;
				var end = Organizer._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__;
				// When start and end differ in this component, each endpoint that passes the test
				// is widened: the start to column 0 and the end to the position returned for it.
				// The selection is then updated once.
				if (start.__xxx_x___x____x_xxxx != end.__xxx_x___x____x_xxxx)
				{
					var selectionChanged = false;
					if (Organizer.__xx__x_x_x_x_xx__x_x.__xx____xx__xxxx__x___x(start.__xxx_x___x____x_xxxx))
					{
						start = new IxlerioDocPosition(start.__xxx_x___x____x_xxxx, 0);
						selectionChanged = true;
					}
					if (Organizer.__xx__x_x_x_x_xx__x_x.__xx____xx__xxxx__x___x(end.__xxx_x___x____x_xxxx))
					{
						end = Organizer.__xx__x_x_x_x_xx__x_x._x_xxx_xx_x__x___xxx_xx_(end.__xxx_x___x____x_xxxx);
						selectionChanged = true;
					}
					if (selectionChanged)
					{
						Organizer._x_xxxx_x__xxx__xxx___x(start, end, false);
					}
				}
				// Reads the positions from the organizer state again, so any widening done above
				// is included.
				text = Organizer.__xx__x_x_x_x_xx__x_x._x__x__x___x_xxx__xx_(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, Organizer._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, true);
			}

			// A rich copy needs both a format other than the special one and a passing check on
			// the selection start; otherwise the plain branch at the end runs.
			var canCopyRich = Organizer.__xx__x_x_x_x_xx__x_x._____xxx__xx_xx_xxx____x(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
			if (copyType != _xxx_x__xx_xxxxx_x__xx_x._x_x_x_xx___x__xx___xxx_ && canCopyRich)
			{
				if (copyWord)
				{
					if (innerWord != null)
					{
						// For a word copy, the selection is moved onto the word so that the
						// documents built below cover it. With an inner word, the positions are
						// built from wordStart with offsets 1 and innerWord.Length + 1.
						Organizer._x_xxxx_x__xxx__xxx___x(IxlerioDocPosition._____xxx__xxxxx__xxx__x_(wordStart, 1), IxlerioDocPosition._____xxx__xxxxx__xxx__x_(wordStart, innerWord.Length + 1), false);
					}
					else
					{
						Organizer._x_xxxx_x__xxx__xxx___x(wordStart, IxlerioDocPosition._____xxx__xxxxx__xxx__x_(wordStart, word.Length), false);
					}
				}

				// Parses the text when the organizer flag is set; otherwise the documents come
				// from the organizer state.
				List<_x_x__xxx_x___x___xx_xx> sceneDocuments = Organizer._x___xx__xxxx___x_xx_xx
					? MediaHelper.__x_x_x________x__xx_(text)
					: Organizer._xxx_xxx_xx___xx____x.__xxxx___x_x____x_x_x_x(Organizer._xx_xxx_x__xx_x__x_x___x);

				var documentFolder = Organizer.__xx__x_x_x_x_xx__x_x._x_xxx_x__x__xxxxxx___(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
				Organizer._xxx_xxx_xx___xx____x.____xxx_x_xx__x_xx__xxxx(sceneDocuments, documentFolder);

				// Each image block whose path exists as a file and lacks the decoded marker is
				// copied into the options folder under a new GUID name with the original
				// extension, so the clipboard data points at the copies. Any part of the path from
				// the decoded separator onward is kept as a suffix and added back.
				foreach (var sceneDocument in sceneDocuments)
				{
					foreach (var block in sceneDocument._x_x__x__xxx__xxx__xx___)
					{
						if (!block.__x_xxxx_____xxx_x__x_ || block.___xx___xx__xx_x_____x)
						{
							continue;
						}

						// The image is read through Value and, once its path has changed, assigned
						// back to the block at the end of this iteration.
						var image = block._____xxxx___x__xx_xx____.Value;
						if (image.__x_x_x___xx_x_xxx_xx.Contains(Decode("¹¥¾", "JRõðéÑ\u0086")) || !System.IO.File.Exists(image.__x_x_x___xx_x_xxx_xx))
						{
							continue;
						}

						var suffix = "";
						var sourcePath = image.__x_x_x___xx_x_xxx_xx;
						if (sourcePath.Contains(Decode("]", "*âP!àÏ\u0089")))
						{
							var suffixIndex = sourcePath.IndexOf(Decode("É", "ì\u0011øóç\u009F8"));
							suffix = sourcePath.Substring(suffixIndex);
							sourcePath = sourcePath.Substring(0, suffixIndex);
						}

						var extension = System.IO.Path.GetExtension(sourcePath);
						System.IO.Directory.CreateDirectory(EditorOptions._xx_x_xxx_xx_x___xx__x);
						var targetPath = System.IO.Path.Combine(EditorOptions._xx_x_xxx_xx_x___xx__x, Guid.NewGuid().ToString() + extension);
						// Without overwrite, this copy throws if the target exists; the fresh GUID
						// name makes a clash unlikely.
						System.IO.File.Copy(sourcePath, targetPath);

						image.__x_x_x___xx_x_xxx_xx = targetPath + suffix;
						block._____xxxx___x__xx_xx____ = image;
					}
				}

				// The serialized documents are joined with a decoded separator, adjusted together
				// with the document folder, and only then turned into HTML.
				var serialized = string.Join(Decode("÷", "ÏÇM\u0019/HçWç'ÏÓÆ"), Organizer._xxx_xxx_xx___xx____x.__x__xxx__xx_x_x__xxxxx_(sceneDocuments, out _));
				serialized = _____x_x__xx_x__xxx_xx__.___x__xxx_xxx___x_x_x___(serialized, documentFolder);
				var html = MediaHelper.__x____xxx_xxxxx__xx__x_(serialized, null);
				string imagePath = null;
				SKBitmap bitmap = null;

				// When the text passes this check, the callback receives an index and a relative
				// path. Paths matched by the media check are skipped. For the others, the path is
				// built under the document folder, cut at a decoded marker and used as the text;
				// if the image is loaded, it is rendered at its own size and the HTML is dropped.
				if (_____x_x__xx_x__xxx_xx__._xxx_____x_xx__xx__x_xxx(text, out _))
				{
					_____x_x__xx_x__xxx_xx__.___x_x__x__x_x__x__x_x_(text, (index, relativePath) =>
					{
						var imageSource = __xx_xxxx__x___x_xxx__.______x_x_x____x__xx_xxx._x__xxx__xxx_xx_x_xx__x(relativePath, Organizer.__xx__x_x_x_x_xx__x_x._x_xxx_x__x__xxxxxx___(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_));
						if (MediaHelper.__xx__xx_x__x_xx__x_x_x_(relativePath, out _))
						{
							return;
						}

						imagePath = System.IO.Path.Combine(Organizer.__xx__x_x_x_x_xx__x_x._x_xxx_x__x__xxxxxx___(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_), relativePath);
						var cutIndex = imagePath.IndexOf(Decode("I", "òïÈ¾\u008Cf"));
						if (cutIndex != -1)
						{
							imagePath = imagePath.Remove(cutIndex);
						}
						text = imagePath;

						if (imageSource.IsLoaded)
						{
							// The bitmap is taken before Unlock and disposed only after the switch
							// has handed it on.
							bitmap = imageSource._xxx____x_x_xx_xxx____x(imageSource.Width, imageSource.Height);
							imageSource.Unlock();
							html = null;
						}
					});
				}
				else
				{
					text = Organizer.__xxxx_xx__xx_x___xx__(text);
					Organizer._xxx_xxx_xx___xx____x.__xxxxxx____xx_xx_xxxx__(Organizer._xx_xxx_x__xx_x__x_x___x, out var documentInfo, out var currentBlock);
					var isRawText = documentInfo.____x__xxxx____________ || currentBlock._xx_x___xx__xx___x__xxx;
					// The helper runs on the text for every format except text-only, and only when
					// neither the document nor the current block is raw.
					if (copyType != _xxx_x__xx_xxxxx_x__xx_x._x_x_x_x_x___xx___xxx_x_ && !isRawText)
					{
						text = MediaHelper._xx_x_x__xx___xxx_x__xxx(text, true, true);
					}
				}

				// The default format passes everything; the next sends only HTML through the same
				// call; the next passes the HTML to the text call; text-only passes the text. Any
				// other value throws.
				switch (copyType)
				{
					case _xxx_x__xx_xxxxx_x__xx_x._x__xxx_xxx_xx_____x__x_:
						_wrapperView._____x_xx__x___x_x_xx_x(sceneDocuments, text, html, imagePath, bitmap);
						break;
					case _xxx_x__xx_xxxxx_x__xx_x._x_xx_xx_xx__x__x__xx__:
						_wrapperView._____x_xx__x___x_x_xx_x(null, null, html, null, null);
						break;
					case _xxx_x__xx_xxxxx_x__xx_x.__xxxx_xxxxx__x__x_xx_:
						_wrapperView._xx_xxxxxx_x__xxx__x__x(html);
						break;
					case _xxx_x__xx_xxxxx_x__xx_x._x_x_x_x_x___xx___xxx_x_:
						_wrapperView._xx_xxxxxx_x__xxx__x__x(text);
						break;
					default:
						throw new Exception(Decode("", "") + copyType);
				}

				// Disposed only after the wrapper view call returns, so the view must have
				// finished using the bitmap by then.
				bitmap?.Dispose();
			}
			else
			{
				if (isSpecialRange)
				{
					// Inside a special range, tabs become newlines.
					text = text.Replace('\t', '\n');
				}

				// Reached with canCopyRich only when the format is the special one; the helper
				// flags here are true, false.
				if (canCopyRich && !isSpecialRange)
				{
					text = Organizer.__xxxx_xx__xx_x___xx__(text);
					text = MediaHelper._xx_x_x__xx___xxx_x__xxx(text, true, false);
				}
				_wrapperView._xx_xxxxxx_x__xxx__x__x(text);
			}

			return true;
		}

		/// <summary>
		/// Sums the first four key characters into a char (wrapping at 16 bits) as the seed. Each
		/// character is XORed with (seed + 7i) mod 255, so character 0 uses seed % 255 and
		/// character 1 uses (seed + 7) % 255. Only the first four key characters affect the result.
		/// </summary>
		static string Decode(string value, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var characters = value.ToCharArray();

			for (int i = 0; i < characters.Length; i++)
			{
				// Because the mask is reduced mod 255, it stays in 0..254 and changes only the low
				// 8 bits of each character.
				characters[i] = (char)(characters[i] ^ ((seed + (i * 7)) % 255));
			}

			return new string(characters);
		}

		/// <summary>
		/// Compares the two clipboard text reads through the helper; outside text is pasted only
		/// when this returns false.
		/// </summary>
		bool AreClipboardTextsEquivalent()
		{
			string firstText = _wrapperView.__x__x__xx_x__xx_xxxx_x();
			string secondText = _wrapperView.__xx_x_xx___x_xx_xx___x_();
			return MediaHelper._xx_xx_x___x_______x_xx(firstText, secondText);
		}

		/// <summary>
		/// Pastes the clipboard content at the selection.
		/// </summary>
		public void _x_x_xxx___xxxxxx__x_xx(bool plainTextOnly, bool preserveFormatting)
		{
			// When this check on the selection start fails, the whole chain is skipped and only
			// the final plain-text paste is tried.
			if (Organizer.__xx__x_x_x_x_xx__x_x._____xxx__xx_xx_xxx____x(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_))
			{
				Organizer._xxx_xxx_xx___xx____x.__xxxxxx____xx_xx_xxxx__(Organizer._xx_xxx_x__xx_x__x_x___x, out var documentInfo, out var currentBlock);

				var isSpecialRange = Organizer.__xx__x_x_x_x_xx__x_x._x_xx___xx_xx__x_x__x__(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, Organizer._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out _);

				// For a raw document, only clipboard text is pasted, and the method returns even
				// when there is no text, so no other format is tried.
				if (documentInfo.____x__xxxx____________)
				{
					if (_wrapperView.__xxxx_xx_xxxx___xx__x__() == true)
					{
						var clipboardText = _wrapperView.__xx_x_xx___x_xx_xx___x_();
						Organizer._xx__xxxx_x_______xx_xx_(clipboardText, true);
					}
					return;
				}

				// A raw block or special range accepts text only. After a decoded replacement, a
				// multi-line text either has a decoded sequence swapped for the constant (special
				// range) or is cut to its first line.
				if (currentBlock._xx_x___xx__xx___x__xxx || isSpecialRange)
				{
					if (_wrapperView.__xxxx_xx_xxxx___xx__x__() == true)
					{
						var clipboardText = _wrapperView.__xx_x_xx___x_xx_xx___x_().Replace(Decode("¡¹", ""), Decode("\u0001", "ÕÞÝx"));

						var firstNewline = clipboardText.IndexOf('\n');
						if (firstNewline != -1)
						{
							if (isSpecialRange)
							{
								clipboardText = clipboardText.Replace(Decode("é", "ÎÃõ[æ"), _____x_x__xx_x__xxx_xx__._x___x_x_x_x_____x__xxx);
							}
							else
							{
								clipboardText = clipboardText.Remove(firstNewline);
							}
						}

						Organizer._xx__xxxx_x_______xx_xx_(clipboardText, true);
					}
					return;
				}

				// Clipboard scene documents are used unless plainTextOnly is set. Their image
				// files are copied, with overwrite allowed, into a subfolder of the document
				// folder, registered with the organizer, and then referenced by a rewritten path.
				if (_wrapperView._x______xxx_x___x___xxxx() && !plainTextOnly)
				{
					List<_x_x__xxx_x___x___xx_xx> sceneDocuments = _wrapperView._xx__x_x______xxxxx___x_();
					foreach (var sceneDocument in sceneDocuments)
					{
						foreach (var block in sceneDocument._x_x__x__xxx__xxx__xx___)
						{

							if (block.__x_xxxx_____xxx_x__x_ && !block.___xx___xx__xx_x_____x)
							{
								var image = block._____xxxx___x__xx_xx____.Value;
								if (image.__x_x_x___xx_x_xxx_xx.Contains(Decode("ÐÞ×", "\rÍu\u009A¬\u001BG¹7ê\r")) == false)
								{
									if (System.IO.File.Exists(image.__x_x_x___xx_x_xxx_xx))
									{
										string suffix = "";
										string sourcePath = image.__x_x_x___xx_x_xxx_xx;

										if (sourcePath.Contains(Decode("\u0007", "°G°{\u001BNÖ")))
										{
											var suffixIndex = sourcePath.IndexOf(Decode("(", ""));
											suffix = sourcePath.Substring(suffixIndex);
											sourcePath = sourcePath.Substring(0, suffixIndex);
										}

										var extension = System.IO.Path.GetExtension(sourcePath);

										var newName = Guid.NewGuid().ToString() + extension;
										var folderpath = System.IO.Path.Combine(Organizer.__xx__x_x_x_x_xx__x_x._x_xxx_x__x__xxxxxx___(Organizer.__xx__x_x_x_x_xx__x_x._x_xxx_x_xxxx_x__xxx__(Organizer._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_)), Organizer._xx__xx_xx_xxx_x_xxxx_x);
										var newFilePath = System.IO.Path.Combine(folderpath, newName);

										System.IO.Directory.CreateDirectory(folderpath);
										System.IO.File.Copy(sourcePath, newFilePath, true);
										Organizer.__x_xx_____x____xx_xxxxx(newFilePath);

										// The stored path is the folder path from a decoded marker
										// onward, then a decoded separator and the new name, with
										// the suffix added back.
										var newPath = folderpath.Substring(folderpath.IndexOf(Decode("", ""))) + Decode("\u0008", "Ü1\u0082\u0096q%") + newName;
										image.__x_x_x___xx_x_xxx_xx = newPath + suffix;
										block._____xxxx___x__xx_xx____ = image;
									}
								}
							}
						}
					}

					Organizer.__x_xxx_xx_______x__xx_(sceneDocuments);
					return;
				}

				if (_wrapperView._xx_xx____x__x_xx_x_x())
				{
					foreach (var filePath in _wrapperView._x_xx__xxxxx_x_xxx____x_())
					{
						// Each file path is pasted followed by a decoded literal, both with the
						// flag false.
						Organizer._xx__xxxx_x_______xx_xx_(filePath, false);
						Organizer._xx__xxxx_x_______xx_xx_(Decode("Í", "èoÝ\u0091Å\u0092%\u000Bþ"), false);
					}
					return;
				}

				// Above, we tried to parse some internal format, now we'll try to parse something from the outside.
				// First, text
				if (!plainTextOnly)
				{
					if (_wrapperView._x_xxx____xxxxxx___x_x_() && !AreClipboardTextsEquivalent())
					{
						var clipboardText = _wrapperView.__x__x__xx_x__xx_xxxx_x();
						// Outside text is pasted unless an image is also available and this check
						// on the text returns true; in that case control falls through to the
						// image paste.
						if (!(_wrapperView._____xx_xxxxx__xx__x_xx() && _x_xx_x_xx_xx__x__xxxxx.__x___x_x_x__xxxxx_xx_x.____xx_x_xxxx__xx_(clipboardText) == true))
						{
							Organizer._x_xx_x_x__x_xx__x__x_(clipboardText, preserveFormatting);
							return;
						}
					}

					// If there is an image
					if (_wrapperView._____xx_xxxxx__xx__x_xx() && Organizer._____x_xxx___xx_xxxx_x)
					{
						var bitmap = _wrapperView._xxx_xx___x_xx_x__x___();
						Organizer._xx__xxxx_x_______xx_xx_(bitmap);
						return;
					}
				}
			}

			// Then text again
			if (_wrapperView.__xxxx_xx_xxxx___xx__x__() == true)
			{
				var clipboardText = _wrapperView.__xx_x_xx___x_xx_xx___x_();
				if (plainTextOnly)
				{
					clipboardText = MediaHelper._xx_x_x__xx___xxx_x__xxx(clipboardText, true, false);
				}
				Organizer._x__xxxxxx_xxx____xx__x_(clipboardText, plainTextOnly);
				return;
			}
		}
	}
}
