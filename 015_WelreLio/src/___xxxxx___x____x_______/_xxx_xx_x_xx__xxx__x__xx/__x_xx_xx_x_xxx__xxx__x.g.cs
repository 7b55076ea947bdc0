using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Backend.Application;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
	[_xx_x__xx_____x_xx_x_xxx("Application.ListAllCommands")]
	public class __x_xx_xx_x_xxx__xxx__x : __x_x_xx_x___x__xxxxxx
	{
		protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
		{
			var commands = ___x_xx_xxx_x_x____x_x_x._xx__x___x____x_xx_xxxx_;
			var listedCommands = new List<__x_x_xx_x___x__xxxxxx>();
			foreach (var command in commands)
				if (!command._x_x______x__xxx__xx_xx_)
					listedCommands.Add(command);
			var commandLabels = listedCommands
				.Select(command => command._____x_x__x____x_xxx__x)
				.ToList();
			commandLabels.Sort();
			var commandsList = string.Join(DecodeString("\u0005", "°?1í\u007Fy<¤1z¨%\u000Fj\u0016"), commandLabels);
			Xwt.Clipboard.SetText(commandsList);
		}
		public override bool ___x__x_xxx__x_xxx_x__xx(_x___xx____xxx_x___xxx__ context) => false;
		public override bool _x_x______x__xxx__xx_xx_ => false;
		public override bool _xxxxx_x__xxx_____xx____ => false;
		static string DecodeString(string encoded, string key)
		{
			var c = (char)(key[0] + key[1] + key[2] + key[3]);
			var a = encoded.ToCharArray();
			for (var i = 0; i < a.Length; i++)
				a[i] = (char)(a[i] ^ (c + i * 7) % 255);
			return new string(a);
		}
	}
}
