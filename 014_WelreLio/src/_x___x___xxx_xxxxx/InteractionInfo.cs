/*
 * Holds the state of one interaction: its kind, context, start and current points, start and end
 * times, attached data objects and two flags. Delta and DurationMilliseconds are computed from
 * those fields on each read rather than stored. There are two copy paths. The copy constructor
 * carries only the start-side fields, and CreateCopy adds the end-side fields on top of it, so a
 * caller chooses whether a copy includes progress so far. ToString joins these values with text
 * fragments produced by Decode.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;


namespace WelreLio._x___x___xxx_xxxxx
{
   public class InteractionInfo
   {
      public ___xx_x_xxx__xx____xx_ Context;

      public _xx_________x___xx_xxx_x Kind;

      public PointF StartPoint;

      public PointF CurrentPoint;

      public DateTime StartTime;

      public DateTime EndTime;

      public bool Handled { get; set; }

      public object StartData;

      public object EndData;

      public object ExtraData;

      public Dictionary<String, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx> Items { get; set; }

      public bool PrimaryFlag;
      
      public bool SecondaryFlag;

      public InteractionInfo() { }
      
      public override string ToString()
      {
         return Decode("hi\u0008\ruv", "f¹%í}\tÒ~NÜ") + Kind.ToString()
            + Decode("ý", "S´Úú\u0008ÎF") + (StartData != null ? StartData.GetType().ToString() : Decode("\u0014ôäã", "R!ó\u0013`&ä\u0099^¬Ñ¤"))
            + Decode("±", "Ôñ\u000CËà\u0015CA×h¶®\u001E") + (EndData != null ? EndData.GetType().ToString() : Decode("ÍßÝÔ", "á£7æ]é\u0012C"))
            + Decode("BD]W", "©×Ý\u0003\u0090ý") + DurationMilliseconds.ToString()
            + Decode("E¦", "X©¡Û\u00A0c") + PrimaryFlag.ToString()
            + Decode("aebv", "?©/)ûd@:Le") + CurrentPoint.X.ToString()
            + Decode("ô", "") + CurrentPoint.Y.ToString()
            + Decode("44\r\t", "D*\u001B\u008A\nÎ\u001B,\u0099óC") + StartPoint.X.ToString()
            + Decode("6", ")£\u000CA\u0014") + StartPoint.Y.ToString()
            + Decode(",", "");
      }
      
      public PointF Location { get { return CurrentPoint; } }
      
      /// <summary>
      /// Computed from the two points on each read; e.g. start (10, 20) and current (15, 5) give
      /// (5, -15).
      /// </summary>
      public PointF Delta { get { return new PointF(CurrentPoint.X - StartPoint.X, CurrentPoint.Y - StartPoint.Y); } }
      
      /// <summary>
      /// Negative when EndTime precedes StartTime; an EndTime left at its default DateTime.MinValue
      /// yields a large negative value.
      /// </summary>
      public double DurationMilliseconds { get { return EndTime.Subtract(StartTime).TotalMilliseconds; } }
      
      /// <summary>
      /// A null source leaves every field at its default. CurrentPoint, EndTime, EndData,
      /// PrimaryFlag, ExtraData, Handled and Items are not copied here.
      /// </summary>
      public InteractionInfo(InteractionInfo source)
      {
         if (source == null) return;
         StartPoint = source.StartPoint;
         StartData = source.StartData;
         StartTime = source.StartTime;
         Kind = source.Kind;
         SecondaryFlag = source.SecondaryFlag;
         Context = source.Context;
      }

      /// <summary>
      /// Reads source members directly after the constructor call, so source must not be null;
      /// Handled and Items are not carried over by either copy path.
      /// </summary>
      public static InteractionInfo CreateCopy(InteractionInfo source)
      {
         return new InteractionInfo(source)
         {
            EndData = source.EndData,
            EndTime = source.EndTime,
            PrimaryFlag = source.PrimaryFlag,
            CurrentPoint = source.CurrentPoint,
            ExtraData = source.ExtraData
         };
      }

      /// <summary>
      /// key needs at least four characters; their sum, truncated to a char, is the seed and any
      /// later characters are ignored. Each character at index i is XORed with (seed + 7i) % 255,
      /// since % binds tighter than ^; e.g. seed 300 and i = 2 give 314 % 255 = 59.
      /// </summary>
      private static string Decode(string text, string key)
      {
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] chars = text.ToCharArray();
         for (int i = 0; i < chars.Length; i++)
         {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
         }
         return new string(chars);
      }
       
   }
}
