/*
 * Handles cutting, copying and pasting of attachments, plus a few small helper types. Copy and cut
 * both filter the given attachments and pass them to a shared static member, differing only in the
 * _isCut flag they record. The two paste methods later read that flag: after a cut, and on success
 * with at least one attachment, they tell the service to act on the attachment's id with true. An
 * activation preventer blocks activation while note generation runs or awaits confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using Xwt;
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using _xx_xx_x__xx____xx__x = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio.Client;

namespace WelreLio.___xx__x___x__xxx__xxx;

public partial class _xx_____xx_xxxx_xx__xxx_ : IAllowProProvider
{
	public enum ____x_____x_xxxxxxx_x_
	{
	    _x__xxxxxxxxx_xxx___,
	    __xxx__x___xx_xxx__x_xx,
	    ____x_xx_xx_xxx_xxx__x_x,
	    ____x_x__x___xx___x__x__,
	}
}

public class __x_x___x__xx____xxx___
{
	/// <summary>
	/// Set by the last copy or cut and read by the clearing and both paste methods; it is false
	/// until the first call, so a paste before any cut never triggers the follow-up calls.
	/// </summary>
	private bool _isCut;

	/// <summary>
	/// Keeps only attachments of the five listed kinds and drops the rest without notice; an empty
	/// filtered list is still passed on.
	/// </summary>
	private void StoreAttachments(List<__xxxx__xxx__xx_x____x_x> attachments)
	{
	    _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.__x_xxx_x__x__x___x_x__x(attachments.Where(attachment => attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x___xx___xx_x_x____x_x__ || attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x_______x__xxx_ || attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xxxx________x___ || attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xx___x___xx_____x || attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xxxx______x_xxxx).ToList());
	}

	public void _x__x______xx___xx_xx__(List<__xxxx__xxx__xx_x____x_x> attachments)
	{
	    _isCut = false;
	    StoreAttachments(attachments);
	}

	public void _xxxxx_x____x__x__x_____(List<__xxxx__xxx__xx_x____x_x> attachments)
	{
	    _isCut = true;
	    StoreAttachments(attachments);
	}

	/// <summary>
	/// Clears the clipboard only after a cut, so content stored by a copy stays available for
	/// further pastes.
	/// </summary>
	public void _x__x_x__x_xxx__x__x_x__()
	{
	    if (_isCut)
	    {
	        Clipboard.Clear();
	    }
	}

	public void _x__x_xxxxx_xxx_x_xxxxxx(__xxxx__xxx__xx_x____x_x attachment)
	{
	    var service = _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__;
	    ___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx kind;

	    // Three attachment kinds map to the first transfer kind; every other kind, including the
	    // other two that StoreAttachments keeps, maps to the second.
	    if (attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x_______x__xxx_ ||
	        attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xxxx________x___ ||
	        attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xxxx______x_xxxx)
	        kind = ___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.__x___xx___xx_x_x____x_x__;
	    else
	        kind = ___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx._xx_x__x_xxx__x__x_x__x;

	    // The cast assumes the attachment's source is of this type and throws InvalidCastException
	    // otherwise; sameBrain is true when its BrainId equals the one held by the static member.
	    bool sameBrain = ((___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)attachment.____xxx_x___x___xxxxxxxx).BrainId == _x_xxx____x_x_x_xxxx_xxx.__x_xx_x___x_x_x_xxxx_._xx__x__x_xx_xx_x_x____;
	    var result = service.__x_x_x_x_x__xx_x_xxxxxx(__xx__xxx__xx__xxx._x___x_x_x__xxxxxx_xxxxx(kind, new string[] { attachment.__xxxx__xxxxxxxx__x___ }), ___x_x_x_xx__xxxx_xxx_x.Clipboard, false, sameBrain, new string[] { attachment.__xxxx__xxxxxxxx__x___ });

	    // The follow-up runs only for a successful result holding at least one attachment, and
	    // only after a cut, so a failed or empty paste leaves the source attachment untouched.
	    if (((_xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<_xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx>)result)._xxx__x_xxxx__xxxxxx_xx() && result.Data.Attachments.Count > 0 && _isCut)
	    {
	        ___xx_____x___xxx__xx__.__x_x_x__xx___xx_xxx_x_(attachment.__xxxx__xxxxxxxx__x___);
	        __xx_xx___xx_x_xxx__xxxx.__x_xxx__x_xx_xx_x__xxxx(attachment.__xxxx__xxxxxxxx__x___);
	        // Runs last, after the two static calls have each received the attachment's other id.
	        service._xx___x_xxx_____x_x__x_x(attachment._xxxx_x_x_xxxx_x_x_x_xx, true);
	    }
	}

	/// <summary>
	/// Makes the same kind choice and success check as the clipboard paste, but compares BrainId
	/// with the given source and uses the Default option. It skips the two static calls and returns
	/// the service result to the caller.
	/// </summary>
	public _xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx ___x___xx_x__xxx__x_____(___x___xxx_x_x__x_____x_.IAttachmentSource source, __xxxx__xxx__xx_x____x_x attachment)
	{
	    var service = _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__;
	    ___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx kind;

	    if (attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x_______x__xxx_ ||
	        attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xxxx________x___ ||
	        attachment._x__xx___xxx_xxx_x_xxxx == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xxxx______x_xxxx)
	        kind = ___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx.__x___xx___xx_x_x____x_x__;
	    else
	        kind = ___x___xxx_x_x__x_____x_.__xx___x_xx____xx_xxxx._xx_x__x_xxx__x__x_x__x;

	    bool sameBrain = ((___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)attachment.____xxx_x___x___xxxxxxxx).BrainId == source.BrainId;
	    var result = service._x_x_xxxxx_x_xx_x__x_x_(source, __xx__xxx__xx__xxx._x___x_x_x__xxxxxx_xxxxx(kind, new string[] { attachment.__xxxx__xxxxxxxx__x___ }), ___x_x_x_xx__xxxx_xxx_x.Default, sameBrain, new string[] { attachment.__xxxx__xxxxxxxx__x___ });

	    if (((_xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<_xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx>)result)._xxx__x_xxxx__xxxxxx_xx() && result.Data.Attachments.Count > 0 && _isCut)
	    {
	        service._xx___x_xxx_____x_x__x_x(attachment._xxxx_x_x_xxxx_x_x_x_xx, true);
	    }

	    return result;
	}
}

public class __x___xx___xxx_x_x_xx_ : IActivationPreventer
{
	public bool Prevent()
	{
	    // Either flag blocks activation. Before returning true, it calls the final method through
	    // a null-conditional chain, which is skipped silently if any link is null.
	    if (__x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationInProgress || __x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationPendingConfirmation)
	    {
	        _x_xxx____x_x_x_xxxx_xxx.
	            _x_x__xxx_x_xx__xxxx____?.
	            _x_x_xxxx___x_x_x_xxx?.
	            __xx_xx_x____x___x____x_?.
	            _xx_x_x_x_xx_____xxx__x_();

	        return true;
	    }

	    return false;
	}
}

/// <summary>
/// Can only be applied to classes; it stores one string whose setter is private, so the value is
/// fixed at construction.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ___x_________xxxx______xAttribute : Attribute
{
	public ___x_________xxxx______xAttribute(string value)
	{
	    _xxx___x_xxx__x_x_x__x = value;
	}

	public string _xxx___x_xxx__x_x_x__x { get; private set; }
}

/// <summary>
/// Holds one value given at construction; the public setter lets callers replace it later.
/// </summary>
public class _x__x__x__xxxx__x_x__xx
{
	public _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx value)
	{
	    _xxxxx_____xxx_x__x_xxx = value;
	}

	public _x_x___x_x_xx_x__xxx__xx _xxxxx_____xxx_x__x_xxx { get; set; }
}
