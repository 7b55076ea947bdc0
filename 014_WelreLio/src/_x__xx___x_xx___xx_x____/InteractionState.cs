/*
 * Records one pointer interaction: where and when it started, where and when it is now, what it
 * started on and is over, plus flags and free data. The copy constructor carries over only the
 * fields fixed at the start of an interaction, and Clone layers the changing fields on top of
 * that. Offset and ElapsedMilliseconds are computed on each read from the start and current
 * values, so callers update CurrentPoint and CurrentTime and read the derived values.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio._x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x___x_xx_x___xxxx__x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._x__xx___x_xx___xx_x____
{
	public class InteractionState
	{
		public WelreLio.CanvasModel.PointerDevice Context;

		public WelreLio.CanvasModel.PointerButton Kind;

		public PointF StartPoint;

		public PointF CurrentPoint;

		public DateTime StartTime;

		public DateTime CurrentTime;

		public object Source;

		public object Target;

		public object Data;

		public bool Handled;

		public bool Captured;

		public InteractionState()
		{
		}

		public override string ToString()
		{
			// Builds a one-line summary from Kind, the runtime type names of Source and Target
			// (with placeholder text in place of either when it is null), elapsed time, Handled,
			// and the current then start coordinates.
			return Decode("©ªHM56", "") + Kind.ToString() + Decode("\u008F", "NÚÐµ\u009BòñÃ") + ((Source != null) ? Source.GetType().ToString() : Decode("\u0090sax", "h,\u0095Ôá")) + Decode("+", "]~\u0005#2Ë\u0016") + ((Target != null) ? Target.GetType().ToString() : Decode("O]CZ", "lÕ\u001F¿p¬ó\u009Cõ")) + Decode("24\r\u0007", "r\u008A]·") + ElapsedMilliseconds.ToString() + Decode("%\u0006", "x\u0089»a,Fz") + Handled.ToString() + Decode("çãøü", "H®§)Ã£Ñ\u008E9m~") + CurrentPoint.X.ToString() + Decode("i", "evZ\u000F") + CurrentPoint.Y + Decode("", "/ä:`©ÌÂ@pC\u0096") + StartPoint.X.ToString() + Decode("ï", "Ì\u0008!Í¨Ö\u0097¹T90ü¾") + StartPoint.Y + Decode("Á", "?\u008D×÷\u0008äb¥}ÙÙH8");
		}

		public PointF Position => CurrentPoint;

		/// <summary>
		/// Current minus start, per axis: start (10,20) and current (15,12) give (5,-8).
		/// </summary>
		public PointF Offset => new PointF(CurrentPoint.X - StartPoint.X, CurrentPoint.Y - StartPoint.Y);

		/// <summary>
		/// Negative if CurrentTime is earlier than StartTime; zero when neither time has been set,
		/// since both default to the same value.
		/// </summary>
		public double ElapsedMilliseconds => CurrentTime.Subtract(StartTime).TotalMilliseconds;

		/// <summary>
		/// Copies only StartPoint, Source, StartTime, Kind, Captured and Context; current point and
		/// time, Target, Data and Handled keep their defaults. A null other yields an all-default
		/// instance.
		/// </summary>
		public InteractionState(InteractionState other)
		{
			if (other != null)
			{
				StartPoint = other.StartPoint;
				Source = other.Source;
				StartTime = other.StartTime;
				Kind = other.Kind;
				Captured = other.Captured;
				Context = other.Context;
			}
		}

		private static string Decode(string text, string seed)
		{
			// The key is the sum of the first four seed characters, truncated to a char.
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with (key + 7·i) mod 255, so the mask changes with
				// position and applying the same seed twice restores the text.
				chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
			}
			return new string(chars);
		}

		public static InteractionState Clone(InteractionState source)
		{
			// Builds on the copy constructor, then adds the current-side fields, so every field is
			// copied except IsActive and Properties. Source, Target and Data are references, so
			// the clone shares those objects with the original.
			return new InteractionState(source)
			{
				Target = source.Target,
				CurrentTime = source.CurrentTime,
				Handled = source.Handled,
				CurrentPoint = source.CurrentPoint,
				Data = source.Data
			};
		}

		public bool IsActive { get; set; }

		/// <summary>
		/// Neither constructor assigns this, so it stays null until a caller sets it.
		/// </summary>
		public Dictionary<string, _x___x_xx_x___xxxx__x__x> Properties { get; set; }
	}
}
