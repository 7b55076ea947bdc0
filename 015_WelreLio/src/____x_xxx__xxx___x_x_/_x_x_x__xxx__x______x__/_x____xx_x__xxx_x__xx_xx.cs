/*
 * Builds context commands for attachments and for an embedded PDF viewer. Each class overrides a
 * predicate that takes the command context and returns a bool, plus an action that carries out the
 * command. The attachment commands read the current selection list and its count from inherited
 * state. The paste command sends all three of its overrides through one static resolver, which
 * inspects the clipboard and yields a label plus an event handler. The PDF commands share an
 * abstract base that reaches the viewer through a null-tolerant chain, runs a subclass step, and
 * then calls a follow-up method on the viewer's host.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Xwt;
using Xwt.Drawing;
using Xwt.Backends;
using WelreLio;
using WelreLio.Component;
using WelreLioCore.Extensions;
using CalsaVia.Extensions;
using WelreLio.Core.Setting;
using WelreLio.Component.Exceptions;
using WelreLioUI;
using CalsaVia.Data;
using CalsaVia.Util;
using static System.Linq.Enumerable;
using WelreLio.Data.Extras;
using WelreLio.Data;
using WelreLio.Component.ScriptEngine;
using WelreLioCore;
using WelreLioCore.Logging;
using WelreLioCore.Services;
using WelreLioCore.Settings;
using WelreLioCore.Versioning;
using ValviDex;
using ValviDex.Settings;
using WelreLio.Core.Event;
using WelreLioCore.Models;
using ValviDex.Views.Control.Attachments;
using WelreLioCore.Util;
using WelreLio.Core.DataExchange;

using ______x_x___x_x;
using _x__x_xx_xx_xx_xx;
using _xx__x_x_xx_xx___x_x;
using ______xxxx__x__x;
using _xx__x_x_x__xxxxxx_;
using ___x_x__x_x_xxxx_xx_;
using _xxxx__xxxxxxxx_;
using __xxxx__x_x_xx_x__xx_x;
using _xxxx__x___xxx_____;
using __xxx___xxx_x__xx_xx_;
using _xx_xxxxxxx___x_x_;
using ____xx_x_xxxxx_xxxxx;
using _______xx__xx__x_x;
using __xxx__________x___x_;
using ______x__xxx_xx____x_;
using ______xxxx__x__xxxx__;
using _xx__x_x__xx_x_____x_;
using ______x___xx___x;
using ________x_x_x_x;
using _xxxxxx___xxx____xx_x__;
using _xx__xx_x___xxxx_xx__;
using ____x_x___x__x__x_;
using _xx_xxxx_x___xxx_xx_;
using _x_xx__x_xxx__xxxx;
using _xx_x__x__x_x__x_x_xx;
using ____xxxxxx____x___x__;
using _xx_xxxxxx___x_xx__x__;
using __xx___x____x__xx_xxx;
using _______xx_x______x;
using ______xx_x___x;
using _x______xx_x_xx_xxxx;
using _xxxx__x_x_x__xxxxxxx_;
using _x__xx__x__xxx_x_xxx_xx_;
using __xx_xx___xx___x__x;
using _xx_x___xx_x;
using _xx__xx_x__xx_xx_xx_x;
using ____xx__x___xx__xx;
using _x__xxxx_xxxxxxx__;
using _x____x__xxx___________;
using ______xx_x_x__xxxx;
using ________xx_x___x;
using _xx_x__x___x_x_xx__x__;
using __x__xxxx_x__x__x;
using _xxxxxx__xxxx__x_____;
using _x_x___x_____xxx;
using ____x__xx_x______;
using _x___xx__xx_____xx_x___;
using ___xxxx_x___x_x__;
using __xx___x__x_x___x__;
using __x_x_xxx______x___x___;
using _x_xxxxx_x__xx____xx__;
using _xxx_xxxx__x_x_x____;
using _x_xx__xx_x_x_x_x__x_x_x;
using ________x_x____x_xx;
using ____x__xxxxxxx___x__x_xx_;
using ___xxxx_x__xxx_x;
using _x___x__xx_x_x_xx;
using _xx__x_x_x_x__xxxxx;
using _x_xxxxxxx__xxx_x_xxx;
using __x_xx___xxxxxx___x_;
using _xx__x_x_x___x_xxxx___;
using _xxxxxxxxxxx__xx_x_x_x_;
using _x__xx_xx___xxx___;
using ___xx____xxxx___xx_;
using _xx_x__x_x_x_xx_xxx__x;
using _x___xxxxxxx_x;
using _x_x__xx_x__xxx__xxxx;
using _xx__x_x_x_x___xx_____x;
using _x_xx____xxxx_xxxxx_x_xxxx;
using _x__xx__xx___x_xx;
using _x_xx__x___x_x_xxx_;
using _xxxx_x__xxx_xxx__xxx__x;
using _xx_____xxx_x____x_xx_;
using _xx_xxxxxxx__x_x_xx_x;
using ___xxx_x__x_x___x__;
using _xx__x_x__x_xxxxxx;
using WelreLio.Design;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__ {
	/// <summary>
	/// Opens the selected attachments, either one by one or by handing the whole context to a
	/// service when the per-item path does not apply.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Attachment.OpenAttachment")]
	public class __x_xxxxxx___xxxx_xx_:______x_x___x_x___x_
	{
		/// <summary>
		/// The first inherited flag must be off or the second flag on. Then, in selection mode,
		/// exactly one attachment must be selected; otherwise an inherited condition must hold and
		/// a query on the brain object, using the source's Id and a second source member, must
		/// return at least one result. For example, two selected attachments in selection mode give
		/// false even when the first clause holds.
		/// </summary>
		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x context) =>
			(!___xx__xx_xxx_xx___x__ || _x__x__xx______xx_x_xxxx) && (_x_x_____xx_xxxx ? ______xxxx__x__xxxx__xx.Count == 1 : _x__x_xx_xx_xx_xx___._xxxx____xxxx__x__x_xx__ && ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__) _x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x).__xxxx__xxx___xx_xx_xxx_(_x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_.Id, _x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_.__xx__xxxxx_xxxx_x______).Count > 0);
		protected override void _xxx___xxx_xx____x______(__xx____x__xx___x______x context)
		{
			// The per-item path runs only in selection mode and when the context value is
			// non-zero; a zero value falls through to the service call even in selection mode.
			if (_x_x_____xx_xxxx && context._x___x_____xx__x____x_x != 0) {
				foreach (WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ attachment in ______xxxx__x__xxxx__xx) {
					// Attachments of this one kind go, by one member, to a static opener with
					// true; every other kind goes, by a different member, to another static
					// method.
					if (attachment._x_x_xxxx_xx_xx__x_x_xxx == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx._____xx_xx___xxxx_x_xx) {
						_xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(attachment._x__x_xx_xxxxx__x_______, true);
					}
					else {
						_xx__x_x__xx_x_____x_x_._xxx____xxxx_xx_x___x___(attachment._____x___xx_x__x_xx_xxxx);
					}
				}
			}
			else {
				// Resolves a service by type and forwards the full context unchanged, so this
				// branch uses no per-attachment data.
				___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<__xxx___xxx_x__xx_xx_xx>()._x_xx_x_xxx__xxx__xxxx_x(context);
			}
		}
	}
	/// <summary>
	/// Previews each selected attachment through a method on the inherited view.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Attachment.PreviewAttachment")]
	public class _x__xx__xx_x___xx_x___xx:______x_x___x_x___x_
	{
		/// <summary>
		/// Applies only in selection mode with exactly one attachment selected.
		/// </summary>
		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x context) => _x_x_____xx_xxxx && ______xxxx__x__xxxx__xx.Count == 1;

		/// <summary>
		/// This second predicate repeats the flag clause used by the open command, independently of
		/// the selection count.
		/// </summary>
		public override bool _xxx_xx_x__x__x_x__xxxxx(__xx____x__xx___x______x context) => !___xx__xx_xxx_xx___x__ || _x__x__xx______xx_x_xxxx;
		protected override void _xxx___xxx_xx____x______(__xx____x__xx___x______x context)
		{
			// The predicate limits the list to one item, yet the loop handles whatever the list
			// holds at execution time.
			foreach (WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ attachment in ______xxxx__x__xxxx__xx) {
				_x__x_xx_xx_xx_xx___.___xxx_______x_xx___xx_x._x_x___x____xxxxx_xxx(attachment._x_xx_x_x__xxxxxxx_xxxxx);
			}
		}
	}
	/// <summary>
	/// Opens selected attachments after putting a fixed decoded string in front of their location.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Attachment.OpenWaybackAttachment")]
	public class _x_xx____xxxxxxx_x_x_:______x_x___x_x___x_
	{
		/// <summary>
		/// Decoded once during type initialization and shared by all instances.
		/// </summary>
		private static readonly string WaybackPrefix = Decode("\u00AD¸§ª\x0092ÒÀÙ\x008A`n={SKG_K!e=+\aH\x0019\x0010\x001E¬\x00A0¾", "u\x0097Ñæ=gÁr");
		
		/// <summary>
		/// Returns true as soon as one selected attachment has the matching kind; an empty
		/// selection returns false.
		/// </summary>
		public override bool _xxx_xx_x__x__x_x__xxxxx(__xx____x__xx___x______x context)
		{
			foreach (WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ attachment in ______xxxx__x__xxxx__xx) {
				if (attachment._x_x_xxxx_xx_xx__x_x_xxx == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx._____xx_xx___xxxx_x_xx) {
					return true;
				}
			}
			return false;
		}

		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x context) => _x_x_____xx_xxxx && ______xxxx__x__xxxx__xx.Count == 1;
		protected override void _xxx___xxx_xx____x______(__xx____x__xx___x______x context)
		{
			foreach (WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ attachment in ______xxxx__x__xxxx__xx) {
				// The prefix is joined in front of the attachment member with no separator, and
				// true is passed as the opener's second argument, as in the open command.
				_xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(WaybackPrefix + attachment._x__x_xx_xxxxx__x_______, true);
			}
		}
		/// <summary>
		/// Each character is XORed with (seed + 7 * index) modulo 255, where the seed is the sum of
		/// the key's first four characters truncated to a char. For instance, a seed of 300 masks
		/// position 0 with 45 and position 1 with 52. Applying the same key twice restores the
		/// input, because XOR with the same mask sequence is its own inverse.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// Because % binds tighter than ^, only the mask is reduced modulo 255; the
				// character itself keeps its full 16-bit value.
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	/// <summary>
	/// Pastes clipboard content as links on the current source, with the label and availability
	/// driven by what the clipboard holds.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Attachment.PasteAttachment")]
	public class _xx_xxxx_x_xxxx_x_xxxx_x:_x__x_xx_xx_xx_xx___
	{
		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x context)
		{
			// Returns false unless all three inherited flags hold, before the clipboard is
			// touched.
			if (!_x__x_xx_xx_xx_xx___._x_x_xxx__x__xx____xxxxx || (!_x__x_xx_xx_xx_xx___._xxxx____xxxx__x__x_xx__ || !_x__x_xx_xx_xx_xx___._xxxxx__x_x____xxxx___x)) {
				return false;
			}
			string label;
			EventHandler handler;
			___xx_xxx___xxxxx____x(_x__x_xx_xx_xx_xx___.___xxx_______x_xx___xx_x, _x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_, null, out label, out handler);
			// The command is available exactly when the resolver produced a handler, so a
			// clipboard with nothing usable disables it.
			return handler != null;
		}

		/// <summary>
		/// Re-runs the resolver only to get its label. The clipboard is read again on every call,
		/// so label and availability reflect its state at that moment.
		/// </summary>
		public override string _x__x_x_xx______xx___x__(__xx____x__xx___x______x context)
		{
			string label;
			EventHandler handler;
			___xx_xxx___xxxxx____x(_x__x_xx_xx_xx_xx___.___xxx_______x_xx___xx_x, _x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_, null, out label, out handler);
			return label;
		}
		protected override void _xxx___xxx_xx____x______(__xx____x__xx___x______x context)
		{
			string label;
			EventHandler handler;
			___xx_xxx___xxxxx____x(_x__x_xx_xx_xx_xx___.___xxx_______x_xx___xx_x, _x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_, null, out label, out handler);
			// Resolves again at execution time and invokes whatever handler the current clipboard
			// yields, with this command as sender.
			handler(this, EventArgs.Empty);
		}
		/// <summary>
		/// Sets a default label and a null handler, then inspects the clipboard only if the brain
		/// check on the source's second member and Id passes. Clipboard sources are tried in fixed
		/// order: the service-held attachment list, an image, URIs, then text accepted by a
		/// validator; the first match wins. Every handler calls beforePaste first when it is not
		/// null, creates links on the source, and passes each link to the view only while a setting
		/// flag is on.
		/// </summary>
		public static void ___xx_xxx___xxxxx____x(_x___xxxxxx__xx_x_xx_x_x view, WelreLio.Core.Model.IAttachmentSource source, System.Action beforePaste, out string label, out EventHandler handler)
		{
			label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("dA[H&$%\x000E6\x0003\x001AZ:æí¾ÇÿÖØÖûµ¼®µµ\x0089\x008E\x009C\x008D", "È=h¸pg"), 0, false);
			handler = null;
			WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ brain = view.__xxxxxx_x_x__xxxx_x____;
			string url = null;
			// When this check fails, the default label stays and the handler remains null, so
			// callers treat the paste as unavailable.
			if (brain._____xx_x___x________x(source.__xx__xxxxx_xxxx_x______, source.Id)) {
				if (___xx__x_x__x_______x._xx____x__xx_xx__xx__x._xx____xx__x_xx___xxxx__) {
					label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("éÞÖË££\u00A0\x008D\x008B\x008C\x0087Ù¿bi:KCZDR\x007F1829\t\x0005\n\x0018\t", "ÖdÏ\x009F¥ä\x0004±Îr\x0014ZÚJÄþ"), 0, false);
					handler = delegate(object sender, EventArgs e) {
						if (beforePaste != null) {
							beforePaste();
						}
						// One link is created per held attachment, and the finishing call after
						// the loop runs once even if the list is empty.
						foreach (WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ attachment in ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__x_xx_xxxxx_xxxxxxx_()._xx_x___xxxx_x_x___xx__x) {
							WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ link = ___xx__x_x__x_______x._x___x____x_xx___xxx__x.__x_xxx_xxxx_xxx_x__x_(source, attachment);
							if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_x___xx_xx_x__x__x) {
								view.__x____x_xxx__xxx_xxxx_x(link);
							}
						}
						___xx__x_x__x_______x._x___x____x_xx___xxx__x._x__xxxxxxx__xx_xxx_x___();
					};
				}
				else if (Clipboard.ContainsData(TransferDataType.Image)) {
					label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "-yã8&W\\3_"), 0, false);
					handler = delegate(object sender, EventArgs e) {
						if (beforePaste != null) {
							beforePaste();
						}
						// The clipboard image is written out through a helper given a localized
						// name and -1, and the returned path becomes the only entry of the link.
						string imagePath = __x_x_x_xx__xxx___xx_x.__xx__xx__x_x_x___x_xxx_(Clipboard.GetImage(), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("»sifx3tJAM%#\u00078=\x0004\x000F?\x0019\x0012ã", "£¥\x0011\x009FëV\v/"), 0, false), -1);
						WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ link = brain._xxx_xxxx_x_x__x_____x_x(source, WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__.__x__xx_____x__x_x__(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_._____xx_xx___xxxx_x_xx, new string[]{imagePath}), WelreLio.____xx_x_xxxxx_xxxxx___.__xxxx__x_x_xx_x__xx_x._x_xx_______x_xx____, false, new string[]{imagePath});
						if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_x___xx_xx_x__x__x) {
							view.__x____x_xxx__xxx_xxxx_x(link);
						}
					};
				}
				else if (Clipboard.ContainsData(TransferDataType.Uri)) {
					string[] uris = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._xxxxxx_xxx_xxx___x_xxxx();
					// A null or empty list falls through to the single-URI and text checks below
					// instead of producing a handler.
					if (uris != null && uris.LongLength != 0) {
						// The second GetText argument is 1 when several URIs are present and 0 for
						// exactly one.
						if (uris.Length == 1) {
							label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", ""), 0, false);
						}
						else {
							label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", ""), 1, false);
						}

						handler = delegate(object sender, EventArgs e) {
							if (beforePaste != null) {
								beforePaste();
							}
							// All URIs go into one link of file kind rather than one link each.
							WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ link = brain._xxx_xxxx_x_x__x_____x_x(source, WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__.__x__xx_____x__x_x__(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.File, uris), WelreLio.____xx_x_xxxxx_xxxxx___.__xxxx__x_x_xx_x__xx_x.None, false, uris);
							if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_x___xx_xx_x__x__x) {
								view.__x____x_xxx__xxx_xxxx_x(link);
							}
						};
					}
					else {
						// The single clipboard URI is accepted only when it is absolute and
						// approved by the validator; otherwise plain text that passes the same
						// validator is used.
						Uri uri = (Uri) _xx__x_x__xx_x_____x_x_._______x__xxx_x________(TransferDataType.Uri);
                        if (uri != null && uri.IsAbsoluteUri && WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._xxxx_______xx___x_xx_x_(uri.AbsoluteUri, false))
                        {
							url = uri.AbsoluteUri;
						}
						else if (Clipboard.ContainsData(TransferDataType.Text) && WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._xxxx_______xx___x_xx_x_(Clipboard.GetText(), false)) {
							url = Clipboard.GetText();
						}
					}
				}
				else if (Clipboard.ContainsData(TransferDataType.Text) && WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._xxxx_______xx___x_xx_x_(Clipboard.GetText(), false)) {
					url = Clipboard.GetText();
				}
			}
			// A url is only set on paths that left the handler null, so this block never replaces
			// a handler built above.
			if (url != null) {
				label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "£áK\b²"), 0, false);
				handler = delegate(object sender, EventArgs e) {
					if (beforePaste != null) {
						beforePaste();
					}
					// Builds a single URL-kind link holding just that string.
					WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ link = brain._xxx_xxxx_x_x__x_____x_x(source, WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__.__x__xx_____x__x_x__(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.Url, new string[]{url}), WelreLio.____xx_x_xxxxx_xxxxx___.__xxxx__x_x_xx_x__xx_x.None, false, new string[]{url});
					if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_x___xx_xx_x__x__x) {
						view.__x____x_xxx__xxx_xxxx_x(link);
					}
				};
			}
		}
		private static string Decode(string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	/// <summary>
	/// Base for PDF viewer commands: availability depends on the viewer being reachable, and
	/// execution always ends with a follow-up call on the viewer's host.
	/// </summary>
	public abstract class _xx_xxxxxx________xx_xx_:______x_x___x_x___x_
	{
		protected abstract void _xx__xx_xxxx____xxx(__xx____x__xx___x______x context);

		/// <summary>
		/// Null-conditional access yields null when the view, its host or the viewer is missing.
		/// </summary>
		protected IPdfViewer _xx_x______x_____xx__xxx => _x__x_xx_xx_xx_xx___.___xxx_______x_xx___xx_x?.__x_x_xxx______x___x___?._xxx__x___x____x_x_xxx_x;

		protected _xx_x___x_x____x_x_x_ __x_xxxx_x_x_xxx_xx_x_x_ => _x__x_xx_xx_xx_xx___.___xxx_______x_xx___xx_x?.__x_x_xxx______x___x___;

		/// <summary>
		/// Any break in the chain disables every derived command.
		/// </summary>
		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x context) => _xx_x______x_____xx__xxx != null;
		protected override void _xxx___xxx_xx____x______(__xx____x__xx___x______x context)
		{
			// The subclass step runs first and the host's method second, so that call sees the
			// viewer's already-updated state.
			_xx__xx_xxxx____xxx(context);
			// Uses plain member access, relying on the view and host that the predicate's chain
			// found present.
			_x__x_xx_xx_xx_xx___.___xxx_______x_xx___xx_x.__x_x_xxx______x___x___._____xx_x___xxx_x__xx_();
		}
	}
	/// <summary>
	/// Zooms the viewer in and records the resulting zoom in settings.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Pdf.ZoomIn")]
	public class __x_x_x_xx__xx_x_x_x_x_:_xx_xxxxxx________xx_xx_
	{
		protected override void _xx__xx_xxxx____xxx(__xx____x__xx___x______x context)
		{
			_xx_x______x_____xx__xxx._______xx_x______x_();
			// Both settings are written after zooming, so the stored zoom is the viewer's new
			// value, not the old one.
			___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x__xx______x_xxx_ = _x_xxx_x_x_xx_x_xx_x___.___xxx__xxx_x_____xxx__;
			___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___xx_xxxx______xx__xxx_ = _xx_x______x_____xx__xxx.____xx_x_x_xx_xxxxxxx__x;
		}
	}
	/// <summary>
	/// Zooms the viewer out and stores the zoom value read after the change, as the zoom-in command
	/// does.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Pdf.ZoomOut")]
	public class ___xx____x_x___x_x_xx___:_xx_xxxxxx________xx_xx_
	{
		protected override void _xx__xx_xxxx____xxx(__xx____x__xx___x______x context)
		{
			_xx_x______x_____xx__xxx.__xxx____x_x_x_x_xx_x__x();
			___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x__xx______x_xxx_ = _x_xxx_x_x_xx_x_xx_x___.___xxx__xxx_x_____xxx__;
			___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___xx_xxxx______xx__xxx_ = _xx_x______x_____xx__xxx.____xx_x_x_xx_xxxxxxx__x;
		}
	}
	[_xx__x_x_x___xx__x_x___("Pdf.ActualSize")]
	public class ___xx_x__x_xxx__x_x_____:_xx_xxxxxx________xx_xx_
	{
		/// <summary>
		/// This extra predicate is true only while the viewer exists and its actual-size flag is
		/// set.
		/// </summary>
		public override bool _x__xx___x_x_x___x_x_xx_(__xx____x__xx___x______x context) => _xx_x______x_____xx__xxx != null && _xx_x______x_____xx__xxx._x_xxxxxxx_xx_x_xxxxx;
		protected override void _xx__xx_xxxx____xxx(__xx____x__xx___x______x context)
		{
			// Setting the flag switches the viewer, and the stored zoom is fixed at 1 instead of
			// being read back.
			_xx_x______x_____xx__xxx._x_xxxxxxx_xx_x_xxxxx = true;
			___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x__xx______x_xxx_ = _x_xxx_x_x_xx_x_xx_x___.___xxx__xxx_x_____xxx__;
			___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___xx_xxxx______xx__xxx_ = 1f;
		}
	}
	/// <summary>
	/// Rotates the viewer; unlike the zoom commands, no settings are written.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Pdf.RotateClockwise")]
	public class ___x____xx___xx_x_xxxx:_xx_xxxxxx________xx_xx_
	{
		protected override void _xx__xx_xxxx____xxx(__xx____x__xx___x______x context) => _xx_x______x_____xx__xxx.____xx__xxxxxx__xx__();
	}
}
