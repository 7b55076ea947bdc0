using System;
using System.Collections.Generic;
using System.Reflection;
using Xwt;
using WelreLio;
using System.IO;
using Xwt.Drawing;
using System.Xml;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class MainMenu
	{
		public static void _xx__x__x_x_xxx__xx_(_xx_xxxx_x___xxx__xxx_x_ _x_x__x___xxx____xx_x_x_, Menu _xxxx_x_x_xxx_xxxx_x_xx_, IEnumerable<_xx_xxxx_x___xxx__xxx_x_> _x__x__x_xx_x__x_xxx__, ___x__xx_x____x___x_xxx_ __xxxx_xxxxxx__xxx_x____, bool __xxxx_xx_x_xxxx_xx__, bool _xxx__xxxx__x_x____xxx_ = true)
		{
			if (_x_x__x___xxx____xx_x_x_ != null)
			{
				if (_x_x__x___xxx____xx_x_x_.__xxxxxx___xx_______ == ____xxxxxxxx_xx_xxxx__("¡\u0081\u0096\u0089wnvMHH[RT7", "(é0¥)RÓï\u0090") || _x_x__x___xxx____xx_x_x_.__xxxxxx___xx_______ == ____xxxxxxxx_xx_xxxx__("1\u0011æùàÿÅäÆØÖ", "YÇ9SZst|><rQ@=?"))
				{
					_ = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx;
				}
			}

			List<MenuItem> items = new List<MenuItem>();
			_x____x____xx_x_xx_x_x_ context = new _x____x____xx_x_xx_x_x_(_x_x__x_x_x__xxx__xxxxx._xxxx______x___x_x_____x);

			foreach (_xx_xxxx_x___xxx__xxx_x_ action in _x__x__x_xx_x__x_xxx__)
			{
				if (_x__x__x_xx_x__x_xxx__ != ___xxx_x___x___xxxx__xxx || !_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___x_x__x_xxxx__x_xx_xx_
						|| action._x___x_xxxx_____xx___ == null || !_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxxx_x__x_xxx_xx_x__x__(action._x___x_xxxx_____xx___.__xxx___xx_xxx__xx___x__))
				{
					if (action._x_______xxxxx___x___x_ != __xxx_xx_x__x_x_x__xxx_x.__xxxxxxxxx____x_xx_x__ || action._x___xxx_x__x___xx__x_x == null || action._x___xxx_x__x___xx__x_x.___x_x___xxxxxxx_x__x__x(__xxxx_xxxxxx__xxx_x____))
					{
						if (action._x_______xxxxx___x___x_ != default(__xxx_xx_x__x_x_x__xxx_x) || action._x___x_xxxx_____xx___.____x_____x_xxx__xxx_xx(context))
						{
							List<MenuItem> actionItems = _x__x__xx_x_x__xxxxxx__x(__xxxx_xxxxxx__xxx_x____, action);
							items.AddRange(actionItems);
						}
					}
				}
			}

			if (_xxx__xxxx__x_x____xxx_)
			{
				_xxxx_x_x_xxx_xxxx_x_xx_.Items.Clear();
			}

			for (int i = 0; i < items.Count; i++)
			{
				MenuItem item = items[i];

				if (!(item is SeparatorMenuItem) || (i != 0 && i != items.Count - 1 && (i <= 0 || !(items[i - 1] is SeparatorMenuItem))))
				{
					if (_x_x__x_xx_xx_xx__xx.__x_x__x__x_x_x_xx_xx)
					{
						if (item.SubMenu != null)
						{
							if (_x_x__x___xxx____xx_x_x_ != null | __xxxx_xx_x_xxxx_xx__)
							{
								_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.___x_x__x__x_xx_x_x____(item.SubMenu, ____xxxxxxxx_xx_xxxx__("\u0003/'7.\u0005\u0015\u001D,óïÙþÌÜùÃÛ¨", "ìü,Z"));
							}
							else
							{
								_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.___x_x__x__x_xx_x_x____(item.SubMenu, ____xxxxxxxx_xx_xxxx__("ÍÄÀÀÃðõãþðñéëêì²uÁ·Ç«¼", "³«¯¯¬_\u0014"));
							}
						}
						else if (item is SeparatorMenuItem)
						{
							_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._x_x_x_x_xx_xxxxxxxx__x_(item as SeparatorMenuItem, ____xxxxxxxx_xx_xxxx__("àéëæç", "ÚFP\u0007\n"));
						}
						else
						{
							_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._x_x_x_x_xx_xxxxxxxx__x_(item, ____xxxxxxxx_xx_xxxx__("+\u0017\u000FïÆýýÅêËÛÉ\u008A¾´µ", "/£ñªT"));
						}
					}

					_xxxx_x_x_xxx_xxxx_x_xx_.Items.Add(item);
				}
			}
		}

		public static WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ __x_xxx__x______xx_x_(string _x_xxx_x_x__xxxxx__xx_x_)
		{
			if (!_xxxx_x__xx__x_x_xxx____.ContainsKey(_x_xxx_x_x__xxxxx__xx_x_))
			{
				throw new Exception(____xxxxxxxx_xx_xxxx__("n[V/(>3~G", "ÔÆí¯") + _x_xxx_x_x__xxxxx__xx_x_ + ____xxxxxxxx_xx_xxxx__("¬È\u0080¤Ä¥¿Á½¡¬´¢Ü", "\u007FÖûÛâð\u0086"));
			}
			else
			{
				return _xxxx_x__xx__x_x_xxx____[_x_xxx_x_x__xxxxx__xx_x_];
			}
		}

		public static T __x_xxx__x______xx_x_<T>() where T : WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_
		{
			return (T)_x_x_____________xx__xxx[typeof(T)];
		}

		public static _x_x___x_x______x___ ___xx____x_xxxx____x___x(string _____xxx_x_xxxxxx_x_x_xx)
		{
			if (!__xxxx_x_xx_x______xxx_.ContainsKey(_____xxx_x_xxxxxx_x_x_xx))
			{
				throw new Exception(____xxxxxxxx_xx_xxxx__("\u0019øÿý®úæé", "FÀ¶´ÄâûàØÓàþÞÃÑÊ") + _____xxx_x_xxxxxx_x_x_xx + ____xxxxxxxx_xx_xxxx__("EN\u001B\u0013÷ª÷÷êÈÉ", "`DÙèQÃÇ\u001E*\u0008W("));
			}
			else
			{
				return __xxxx_x_xx_x______xxx_[_____xxx_x_xxxxxx_x_x_xx];
			}
		}
		private static void _xxx_x__x_xx___xx__xx___()
		{
			Type baseType = typeof(WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_);
			List<Type> types = new List<Type>();

			foreach (Type type in Assembly.GetAssembly(baseType).GetTypes())
			{
				if (type.IsSubclassOf(baseType))
				{
					types.Add(type);
				}
			}

			foreach (Type type in types)
			{
				___xxxx___xx_x_xx_x__xAttribute attribute = (___xxxx___xx_x_xx_x__xAttribute)Attribute.GetCustomAttribute(type, typeof(___xxxx___xx_x_xx_x__xAttribute));

				if (attribute != null)
				{
					WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ instance = type.GetConstructor(new Type[0]).Invoke(new object[0]) as WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_;

					instance.__xxx___xx_xxx__xx___x__ = attribute.___xx__xxxxxxx_xxx_x___x;

					_xxxx_x__xx__x_x_xxx____.Add(attribute.___xx__xxxxxxx_xxx_x___x, instance);
					_x_x_____________xx__xxx.Add(instance.GetType(), instance);
				}
			}
		}

		private static void ___xxx__x_xxxx___xx__xx()
		{
			Type baseType = typeof(_x_x___x_x______x___);
			List<Type> types = new List<Type>();

			foreach (Type type in Assembly.GetAssembly(baseType).GetTypes())
			{
				if (type.IsSubclassOf(baseType))
				{
					types.Add(type);
				}
			}

			foreach (Type type in types)
			{
				___xx_x__x______x_xx_xxxAttribute attribute = (___xx_x__x______x_xx_xxxAttribute)Attribute.GetCustomAttribute(type, typeof(___xx_x__x______x_xx_xxxAttribute));

				if (attribute != null)
				{
					_x_x___x_x______x___ instance = type.GetConstructor(new Type[0]).Invoke(new object[0]) as _x_x___x_x______x___;
					__xxxx_x_xx_x______xxx_.Add(attribute._xxx_xx__x__xxx_x_x_x_x, instance);
				}
			}
		}

		private static void _____x_xxx_xx_xx_xx_xx_()
		{
			string xml = "";

			using (Stream stream = Assembly.GetAssembly(typeof(MainMenu)).GetManifestResourceStream(____xxxxxxxx_xx_xxxx__("ÎÉÍíÄÜ\u00AD¥ü\u009D\u0085\u0094\u0085\u0081\u0093t%_|NR\0MQ/", "Æ*?jË!")))
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					xml = reader.ReadToEnd();
				}
			}

			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(xml);

			__xxx__x__xxx_x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("Ï°\u0099\u0084\u00B5Ä°¶µí\u009F¥", "kÒ\u0084{ùÇ")));
			__x__xxx_______x_x__x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("@;\u0018êþ½ÔÁÎÀáÓ¬¦³¹\u00AD", "«¤Ã[Å\u0094")));
			___x__x_xxxxx__x_x_x_xxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("!·Ù·¸µ¯º­Îëª¤´¤Z\u00B7\u00B5\u00A8\u00A9£\u008A\u0095\u008F¡â", "(ò^Òèä\u009BË\t")));
			__xxx__xxx_xxx_x___x_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("è¯ßÅìúÑÈûÀø«´¿®ÀóË´²·Å¹ÜóÚÇ¶", "@ØÍË±7\u008FÜ¯\u0081\u0099\u0088\u008E\u0096")));
			____xx___x__x_xx_xxxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("è\u0083°²\u0096Å¢\u009Daum}HLE]Z^4", "Þêq\u008CÏæñÙ¯¬Ê×ºÎêû¾Æá÷è«öÆíöà£ÿ²Úëïú\u00ADãç\u008Cî")));
			_xxx_xxx_x___xx_x___x___ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("µû\u009Dí»Ð­É÷\u009A\u0089\u009B©¦Ð¢Á\u009D©·¡·\u007Fhwû¯½²av®Ø§Ã©â÷\u0099¨¡¬\u0082Õ¼¿÷É²Ã¸Ü£", "ÇìÜëßó¾ÛÞ×Ê¡·¡I²Æ\u0097Íß¶\u008Cá\u008Cûáº¿Åï${^á¸\u0017Ò¦¼Ý")));
			_x_____x_x_xx_xxxxxxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("/Jk{i\u000CxTYS*4\u00174\u000F\u0019\u0011\u0014\nÑãüöÃÉÝ", "òõí)\u008C")));
			___x____xxx_xxxxx_xx_xxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__(")@quW\u0006cRR /'\u0018\u0013\t\u0006\u0018)ëäþûÁÕ", "\u00AD:\u009A\u00831òó")));
			_xxxxx_____x_x_x____xx__ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("ßº\u009Bhx;OCKsXP1)+.", "\u0006I9hy¦")));
			_x_x_x_x_x___x___x_x_x_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("O*\u000B\u001B\t¬ÚõþÜÉÃÀÞº½", "è5\u009F¢¨\u008BÙ")));
			_____xxx__x_xxxx__xx_x_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("ÿ\u009A»\u008B\u0099Ü¸phyy]JBG_9<", "\u0085aÞ\u000BÓ\u00102g\u001BBû±\u007FÝ")));
			_x_x__xx_x_x_xx_x__xxx_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("&]rpP\u0003cV$0\u000C93\u0010\u000E\n\r", "\u008CKMãî\r")));
			_xxx___xxxxxxx_x_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("Y0áåç¶ôÂÖÁù\u00AD¾£¡\u009C\u0089\u0083\u0080\u009E{~", "d¯Z\u0008xN")));
			__xxx__x_xxx___x_xxxxxxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("j\u000164\u0014G!\u0019\táøÑöÎÓËÍÈ", "xsç{©Ù~«\u00BBÁ=þ¾\u00A7³Üþ:ó¿{º¢xv~i\u0086")));
			_xx_xx___x__xxx_xxx_xx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("\u001EuZ(8{\u0015\r\u001D\u0015\u0004*ìøÿÿâÇÁÂØ¼¿", "ØéY\u0015è*æ`ºÁùùA")));
			_x_____x_xxxx_xxxxxxxxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("ÿ\u009A»\u008B\u0099Ü´m}udQPX|\\\u0003':89\u0017(\u001D\u0017ôâöá", "#à:\u0092\u009F\t")));
			________x_xx__xx___xx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("_:\u001Bëù¼ÔÎÜÊÅð¡¥¦°\u008F\u0089", "fØ\u000F\"\u0091fá")));
			___xxx_x___x___xxxx__xxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", "")));
			_xxxx_x___x_x____xxxx__x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("\u00A0ÛøÊÞ\u009Dí¨¨»²´\u0097«\u0092\u008Cih`f", "")));
			__x__xx_xxx__x_x_xxxx_x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("\\7äæú¹ÉÌÄÇÞ¨³\u0087¶³\u008D", "ÉÍ\u0018Ã¿#")));
			__xxxx__xxxx___xxx___xx_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("s.\u000F\u001F\rPÒåûîÅÁÄþÚ", "¢U\u008AÙ5\u0010A\u00ADG")));
			_xxxxx_xxx_xxx_xxx______ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", "]vîíX\u0095o\nþ")));
			___xx___xxx__xxx____x_x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", " º1\u009A¯ë¥\u0081")));
			_x_xxx__x_xxx_xxxxx_xx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", "\u0093¹¼\u00A0=\u009Bló")));
			_x___x__xxx_x_xx__x_x_xx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("\u008Bæ××µè\u0082¼²\u0088¾\u0088\u0088eDa{hFRE", "\u0081³\u0005jè×î")));
			_xx_x___x_xxx_xxx_x__xx_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("ßº\u009Bhx;OCNsXP1)+.", "½B\u009BU\u0015¾")));
			_x_xx_xxx_xx__xxxxxx_x_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("ë\u0086··\u0095È½\u0090\u0090ahfpOImZR7/),", "")));
			___x____xxx___x_xxxxxxxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", "¶\u009B,¶gêÊ")));
			__x_x___xx_xx_x___x__x__ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("\u001Bv''%x\u0017\u000B\u000E\u001C\u0002ÂçáâøÜß", "Â\u0092vhÙ~")));
			_xx_xx__xxx____x_x_x_x_x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", "ºçÑ\u0015¦cq?C")));
			__x_______x____xx_x__xx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("Ê¡\u0096\u0094w&Yy|JTg[#\u001C 91\u0006\n\0", "¼©á\u009DËÍ")));
			_x__x_xxxxxxx_x_x__x___x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("g\u000233\u0011D \u001CðèüáÝÀÞØ×Ñµ", "")));
			___x______x___x_x_x__x_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("\u0008cPR6e\u00057\u001B\t!\u001D\u0008öÈóã÷ÊÂÀ", "")));
			_xxxx__xxx_xx_xxx___x_ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", ")*¼Côê")));
			_xxx_xxx_xx_xx_xxxx_xx_x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("`\u001B8\n\u001E]*åæüöôâÉÅÑÐ¨¾", "{*n;MÜh\u0013Ôo")));
			_xxx__xx_x_x_x__x__x____ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("Ë¦\u0097\u0097t'[w\u007FHNqV.3+-(", "¿nõÀ\u000C\u0015\u0099Û")));
			_x__x____xxx___x___xxxxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("Y0áåç¶åÑËÛÈ\u0080¥¿¬º\u009E\u0099", "")));
			___xxxxx_x__xx_x_xxx__ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("±èÉÝÏî\u008D¹³³\u0090ª\u0091\u008Dhgae", "¢.-\u00A0\u0089Ó")));
			____x_xx___x____x_xx_x_x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("\u0090\u008B¨º®Í½\u0099\u009A\u009Bjdz~cJD^Q+?", "")));
			__x_xxx___xx________x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", "É\u0017\u0081FfÔR¥")));
			__xx_xx__xxx_x_xxxx__x_x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("", "ÑÕ6¥\u009D¹þ")));
			____x_x____x_xx_x____xx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("Ä¬Îëé²É÷ðîïÀÍì\u00ADÐÅø÷ª©õå¬ã", "\u0013qÜûq\u0008")));
			__x____xxx___xx___xxx___ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("Ì§\u0094\u0096u(\\p}OFH{P+=58\u0016'\u001F\u0003\u001BöØüõÍÊÎÄ", ";÷Oa+õu\u008BU")));
			_____x____x_x__xx_xxx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("å\u009C½±\u0093Â¡\u0097wxp[pK]UX6\u0007?#;\u00168\u001C\u0015íêîä", "\u0097\u0015·f,")));
			___xxx__xx__x_____x_x___ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("o\n+;)L>\u0014\0\u000BÈâàþÑýßØÒ§\u00AD¡", "£§ýÖû¿ù¾ÙÅÁ»Ò·çßÛ\u00AD¿ÛÁ°·ä´ÝÇÁ!âùÓ\u008Ck")));
			___x______x_____xx_x_xx = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("c\u001E?\u000F\u001D@8\u0012ðîáÍÈÂÃÐý\u00A0¾¸·±\u0095", "{Ú\u0098]¹%7:t\u0008,")));
			__x___x___x____x____x___ = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("8S@BF\u0015\u0015)-:80\u0003\u0017\u0014åÆíáõÌÄÂ", "jyÚX2¬.¸A\\,")));
			_xxxx_x_x_x____x_xx___x = _x_x________x____xx____x(document.SelectSingleNode(____xxxxxxxx_xx_xxxx__("ý\u0094\u0085\u0089\u009BÚ·arpvAUJwU-.868'\u000E\0\u0012íçã", "BÒ<\u0081Bïô¦")));
		}
	}
}
