/*
 * Base for response objects that carries an error list and a status, with static factories that
 * build error results of the concrete type through the self-referencing TResult parameter. All
 * error factories end in the params overload, which fills Errors on a new instance and leaves
 * Status at Ok, so failure shows mainly through the list. The fixed messages are computed by
 * Decode when the static fields of each closed generic type initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WelreLio.Core.Responses
{
  [DataContract]
  public abstract class ResultBase<TResult> where TResult : ResultBase<TResult>, new()
  {
    private static readonly string ErrorCodeA = ResultBase<TResult>.Decode("LNNCEP&'46+\u0003\t", "");
    private static readonly string ErrorCodeB = ResultBase<TResult>.Decode(")íëäì÷ÉßÝÁ§\u00AD", "");
    private static readonly string ErrorCodeC = ResultBase<TResult>.Decode("ÄøÕÞÛË¥´î\u0085®\u008C", "");
    private static readonly string GeneralErrorMessage = ResultBase<TResult>.Decode("", "\u0003\u009Eù5¬mh\u009D,ezõ2½");

    [DataMember(Name = "errors")]
    public List<string> Errors { get; set; }

    [DataMember(Name = "stamp")]
    public long Stamp { get; set; }

    [DataMember(Name = "status")]
    public WelreLio.Core.Model.ResultStatus Status { get; set; }

    /// <summary>
    /// Has no DataMember attribute, so data contract serialization of this class leaves it out,
    /// though ConvertTo still copies it.
    /// </summary>
    public bool IsFlagged { get; set; }

    public ResultBase()
    {
      this.Status = WelreLio.Core.Model.ResultStatus.Ok;
      this.Errors = new List<string>();
    }

    public static TResult CreateErrorA()
    {
      return ResultBase<TResult>.CreateError(ResultBase<TResult>.ErrorCodeA);
    }

    public static TResult CreateErrorB()
    {
      return ResultBase<TResult>.CreateError(ResultBase<TResult>.ErrorCodeB);
    }

    public static TResult CreateErrorC()
    {
      return ResultBase<TResult>.CreateError(ResultBase<TResult>.ErrorCodeC);
    }

    public static TResult CreateError(WelreLio.Core.Model.ResultStatus status,
      string message)
    {
      TResult result = ResultBase<TResult>.CreateError(message);
      result.Status = status;
      return result;
    }

    /// <summary>
    /// A null list is treated like an empty one, so the result gets the single default message from
    /// the params overload.
    /// </summary>
    public static TResult CreateError(List<string> errors = null)
    {
      if (errors == null)
        return ResultBase<TResult>.CreateError(new string[0]);
      string[] errorArray = errors.ToArray();
      return ResultBase<TResult>.CreateError(errorArray);
    }

    /// <summary>
    /// Activator.CreateInstance relies on the parameterless constructor that the new() constraint
    /// guarantees. An empty array is replaced by one default message, so results built here always
    /// hold at least one error.
    /// </summary>
    public static TResult CreateError(params string[] errors)
    {
      TResult result = Activator.CreateInstance<TResult>();
      if (errors.Length == 0)
        errors = new string[1]
        {
          ResultBase<TResult>.Decode("Âä±íñÍÃÛÌ¬éµ¥¬\u008A\u009EÓ\u0092cz0x}FYAH$,", "ö\u000Br\u000Fí¿Y^lÁ")
        };
      for (int index = 0; index < errors.Length; ++index)
        result.Errors.Add(errors[index]);
      return result;
    }

    /// <summary>
    /// Copies only Status, IsFlagged and the Errors reference, so both results share one list and a
    /// change to either shows in the other; Stamp and any payload of the derived types are not
    /// carried over.
    /// </summary>
    public T2 ConvertTo<T2>() where T2 : ResultBase<T2>, new()
    {
      T2 t2 = new T2();
      t2.Status = this.Status;
      t2.Errors = this.Errors;
      t2.IsFlagged = this.IsFlagged;
      return t2;
    }

    public virtual void Populate(object source)
    {
    }

    public bool IsSuccess()
    {
      return !this.HasErrors();
    }

    /// <summary>
    /// A result counts as failed if it holds any message, or, with no messages, if Status is
    /// anything but Ok.
    /// </summary>
    public bool HasErrors()
    {
      if (this.Errors.Count <= 0)
        return this.Status != WelreLio.Core.Model.ResultStatus.Ok;
      return true;
    }

    public void SetError(string message)
    {
      this.Errors.Clear();
      this.Errors.Add(message);
      this.Status = WelreLio.Core.Model.ResultStatus.Error;
    }

    public void SetGeneralError() => this.SetError(ResultBase<TResult>.GeneralErrorMessage);

    /// <summary>
    /// Checks for an exact match of the fixed message; the Count guard only skips the search on an
    /// empty list.
    /// </summary>
    public bool HasErrorB()
    {
      if (this.Errors.Count > 0)
        return this.Errors.Contains(ResultBase<TResult>.ErrorCodeB);
      return false;
    }

    public bool HasErrorC()
    {
      if (this.Errors.Count > 0)
        return this.Errors.Contains(ResultBase<TResult>.ErrorCodeC);
      return false;
    }

    /// <summary>
    /// Keys shorter than four characters return the text unchanged. Otherwise the first four key
    /// characters are summed into a char, wrapping past 65535, and each character is XORed with
    /// (sum + 7 × index) mod 255. For a sum of 300, index 0 uses 45 and index 1 uses 52, and
    /// applying the same key again restores the text.
    /// </summary>
    private static string Decode(string text, string key)
    {
      if (key.Length < 4)
        return text;
      char num = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ (uint) (num + index * 7) % (uint) byte.MaxValue);
      return new string(charArray);
    }
  }
}
