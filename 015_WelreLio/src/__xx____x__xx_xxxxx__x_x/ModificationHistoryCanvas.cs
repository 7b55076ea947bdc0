using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class ModificationHistoryCanvas:Canvas
	{
		WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx brain;
		bool showUsers,showTimes;
		const double VerticalPadding=5,LineOverhang=5,IconSize=16,AvatarSize=20,ColumnSpacing=5;

		Guid thoughtId;
		WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x sourceType;
		List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx>entries;
		const double UserColumnRatio=0.15,TypeColumnRatio=0.2,DetailColumnRatio=0.34,DateColumnRatio=0.09,TimeColumnRatio=0.08;
		public double ____x_xxxx_xxx__x_x_x_x_=15,_xx__xx___xx_x___x_x_x_x=30;
		readonly Color separatorColor=new Color(0.75,0.75,0.75);
		Dictionary<Guid,WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_xx_______xxxxxx___> users=new Dictionary<Guid, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_xx_______xxxxxx___>();

		Image sourceIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("Sfp^QKXV\u0011\u0002('0\u0016\u0006\0Y7èíôÿÒ\u0086çßÎ°¤\u00A0\u00A0Î¦\u009A\u0081\u009Dgc\u007F|NS\0ER$","º)5í\tI:!\u000F\r"),true),
			defaultIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("","TBG\u0013ì"),true),
			renameIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("¡\u0094aI`xII\0qY0!%7/H$\u0019\u001Aåìã¹ÊÊÃßØ\u00A0ºá\u0098¼\u0092\u0082\u0095\u0098um!W~PBDX4\"\u001A,,\u0006D\u0001\u0016\u0018","C@c\u000Fç"),true),
			createIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7iJORY0d\u00191,\u0012\u0002\u0006\u0002¬ÊâòÿÑÉ×\u0094±¦¨","N¢\u0089.dµ¶"),true),
			deleteIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8UMXFV2>`\u00119\u000F\u000F\u0005\u001D\u001B¨ýúü","cf\u0083'ÀÐ»´\u0008bs±ÔáÎà"),true),
			addedIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("ôÏË÷Î¢£¿ö\u009B\u0083\u009E\u009F\u008Flz?QrGJQHl\u00019$*\n\u001E\nTÇçýñòÐ\u0085Â×§","]Q©HÜ\u000Bm\u0005ÕuR"),true),
			linkIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("","¿þÈ¿ï"),true),
			sourceEventIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("OJLrE_,\"}\u001E\u0004\u001B\u0004\u0002\u0012ô¥ÛôÁÀËÆ\u0092\u008B£¢¬°\u0094\u0094Úµl~t6oHJ","¤&^ñqz\u000FH\u0087`Ë"),true),
			removedIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒMfs~ET\0}U0>>*&H?\u0011\u0016çäòòìÀÈ\u009DÊ¯¯","åÎÇ\u0010IÜí"),true),
			editIcon=_xxx__xxxxxxx_x_______x_.____x___xxx_x_x(Decode("","\u0093\u00AD\u00AB\u0085\u00EAJ"),true);
		public ModificationHistoryCanvas(bool showUsers,bool showTimes,WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx brain,double width,Color backgroundColor)
		{
			this.showUsers=showUsers;
			this.showTimes=showTimes;
			this.brain=brain;
			WidthRequest=width;
			BackgroundColor=backgroundColor;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			if(entries==null)
			{
				return;
			}
			ctx.SetColor(__xx___x____x_x__xx_x_.______xx_xxx_xx_x_xx__xx);
			double y=____x_xxxx_xxx__x_x_x_x_;

			double contentWidth=WidthRequest-____x_xxxx_xxx__x_x_x_x_*2;
			double availableWidth=contentWidth-(IconSize+ColumnSpacing);
			if(showUsers)
			{
				availableWidth-=25;
			}
			double totalRatio=TypeColumnRatio+DetailColumnRatio;
			if(showUsers)
			{
				totalRatio+=UserColumnRatio;
			}
			if(showTimes)
			{
				totalRatio+=DateColumnRatio+TimeColumnRatio;
			}
			using(TextLayout layout=new TextLayout(this))
			{
				layout.Font=layout.Font.WithSize(12);
				layout.Trimming=(TextTrimming)2;
				layout.Text=Decode("×ïâì¿ÎÈÝÜª½","Y{7w¨");
				double textHeight=layout.GetSize().Height;
				layout.Height=textHeight;
				double textOffset=(_xx__xx___xx_x___x_x_x_x-textHeight)/2;
				if(entries.Count==0)
				{
					ctx.SetColor(separatorColor);
					ctx.MoveTo(____x_xxxx_xxx__x_x_x_x_-LineOverhang,y+0.5);
					ctx.LineTo(____x_xxxx_xxx__x_x_x_x_+contentWidth+LineOverhang,y+0.5);
					ctx.Stroke();
					ctx.SetColor(__xx___x____x_x__xx_x_.______xx_xxx_xx_x_xx__xx);
					layout.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode(
							"\u0091\u00A0\u00AB\u00A3\u00B4\u00B4\u0094\u00ACMee*\u0008(","¯beeq\u0008("),0,false);
					
					double emptyTextWidth=layout.GetSize().Width;
					ctx.DrawTextLayout(layout,
						(WidthRequest-emptyTextWidth)/2,
						y+textOffset);
					y+=_xx__xx___xx_x___x_x_x_x;
				}
				string lastDate=null;
				foreach(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx entry in entries)
				{
					double x=____x_xxxx_xxx__x_x_x_x_;
					double columnWidth=0;
					if(showUsers)
					{
						double avatarEnd=x+AvatarSize+ColumnSpacing;
						columnWidth=avatarEnd-x-ColumnSpacing;
						ctx.DrawImage(__x__x____xx__x___x___xx.__x__xx__xxx__xxx____x__.___xxxx___x__xxx__x_xxx_(users[entry.UserId],(Action)delegate { QueueDraw(); }),
							x,
							y+(_xx__xx___xx_x___x_x_x_x-AvatarSize)/2,
							AvatarSize,
							AvatarSize);

						x=avatarEnd;

						double userEnd=x+availableWidth*UserColumnRatio/totalRatio;
						columnWidth=userEnd-x-ColumnSpacing;
						layout.Text=GetUserName(entry);
						layout.Width=columnWidth;
						
						ctx.DrawTextLayout(layout,
							x,
							y+textOffset);
						
						x=userEnd;
					}

					double iconEnd=x+IconSize+ColumnSpacing;
					columnWidth=iconEnd-x-ColumnSpacing;
					
					ctx.DrawImage(GetIcon(entry),
						x,
						y+(_xx__xx___xx_x___x_x_x_x-IconSize)/2,
						IconSize,
						IconSize);
					x=iconEnd;
					double typeEnd=x+availableWidth*TypeColumnRatio/totalRatio;
					columnWidth=typeEnd-x-ColumnSpacing;
					layout.Text=GetTypeText(entry);
					layout.Width=columnWidth;
					
					ctx.DrawTextLayout(layout,
						x,
						y+textOffset);
					x=typeEnd;
					double detailEnd=x+availableWidth*DetailColumnRatio/totalRatio;
					columnWidth=detailEnd-x;
					if(showTimes)columnWidth-=ColumnSpacing;
					layout.Text=GetDetailText(entry);
					layout.Width=columnWidth;
					
					ctx.DrawTextLayout(layout,
						x,
						y+textOffset);
					x=detailEnd;
					//draw time
					if(showTimes)
					{
						double dateEnd=x+availableWidth*DateColumnRatio/totalRatio;
						columnWidth=dateEnd-x-ColumnSpacing;
						
						string date=WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.___xxx__x___xx___xx__xx(((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)entry).CreationDateTime.ToLocalTime(),false);
						if(lastDate!=date)
						{
							ctx.SetColor(separatorColor);
							ctx.MoveTo(____x_xxxx_xxx__x_x_x_x_-LineOverhang,y+0.5);
							ctx.LineTo(____x_xxxx_xxx__x_x_x_x_+contentWidth+LineOverhang,y+0.5);
							ctx.Stroke();
							ctx.SetColor(__xx___x____x_x__xx_x_.______xx_xxx_xx_x_xx__xx);
						}
						layout.Text=date;
						layout.Width=-1;
						double dateWidth=layout.GetSize().Width;
						
						ctx.DrawTextLayout(layout,
							x+(columnWidth-dateWidth),
							y+textOffset);
						
						lastDate=date;
						x=dateEnd;

						double timeEnd=x+availableWidth*TimeColumnRatio/totalRatio;
						columnWidth=timeEnd-x;
						
						ctx.RoundRectangle(x+0.5,y+6.5,columnWidth-1,_xx__xx___xx_x___x_x_x_x-12,5);
						Color timeColor=GetTimeColor(((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)entry).CreationDateTime.ToLocalTime());
						ctx.SetColor(timeColor);
						ctx.FillPreserve();
						ctx.SetColor(Colors.Gray);
						ctx.Stroke();
						var darkBackground=timeColor.Red+timeColor.Green+timeColor.Blue < 2;						
						layout.Text=WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x._xxx__xxx____x_x_xxx___(((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)entry).CreationDateTime.ToLocalTime(),false,false,true,false);
						layout.Width=-1;
						double timeWidth=layout.GetSize().Width;
						
						ctx.SetColor(darkBackground?Colors.White:Colors.Black);

						ctx.DrawTextLayout(layout,
							x+(columnWidth-timeWidth)/2,
							y+textOffset);
						
						ctx.SetColor(__xx___x____x_x__xx_x_.______xx_xxx_xx_x_xx__xx);
						x=timeEnd;
					}
					y+=_xx__xx___xx_x___x_x_x_x;
				}
				if(showTimes)
				{
					ctx.SetColor(separatorColor);
					ctx.MoveTo(____x_xxxx_xxx__x_x_x_x_-LineOverhang,y+0.5);
					ctx.LineTo(____x_xxxx_xxx__x_x_x_x_+contentWidth+LineOverhang,y+0.5);
					ctx.Stroke();
					ctx.SetColor(__xx___x____x_x__xx_x_.______xx_xxx_xx_x_xx__xx);
				}
			}
		}
		static string Decode(string text,string key)
		{
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);
			var chars=text.ToCharArray();
			for(int i=0;i<chars.Length;i++)
			{
				chars[i]=(char)(chars[i] ^ ((seed+i*7)%255));
			}
			return new string(chars);
		}
		string GetUserName(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx entry)
		{
			if(entry.UserId==WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___)
			{
				return "";
			}
			if(users[entry.UserId]==null)
			{
				return entry.UserId.ToString();
			}
			if(!string.IsNullOrEmpty(users[entry.UserId].FirstName))
			{
				return users[entry.UserId].FirstName+Decode("y","x\u001ArTò\u000C£\u000C\u0096;c")+users[entry.UserId].LastName;
			}
			return users[entry.UserId].Username;
		}
		Color GetTimeColor(System.DateTime time)
		{
			return GetTimeColor(time.TimeOfDay.Hours);
		}
		Color GetTimeColor(double hour)
		{
			double bright=1;
			double dark=0;
			double tint=0.7;
			double strongTint=(bright-tint)*0.7+tint;
			if(hour<6)
			{
				return Blend(new Color(dark,dark,dark),new Color(strongTint,tint,tint),hour/6);
			}
			else if(hour<12)
			{
				return Blend(new Color(strongTint,tint,tint),new Color(bright,bright,bright),(hour-6)/6);
			}
			else if(hour<18)
			{
				return Blend(new Color(bright,bright,bright),new Color(tint,tint,strongTint),(hour-12)/6);
			}
			else
			{
				return Blend(new Color(tint,tint,strongTint),new Color(dark,dark,dark),(hour-18)/6);
			}
		}
		Color Blend(Color from,Color to,double amount)
		{
			return new Color(
				from.Red*(1-amount)+to.Red*amount,
				from.Green*(1-amount)+to.Green*amount,
				from.Blue*(1-amount)+to.Blue*amount);
		}
		Image GetIcon(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx entry)
		{
			if(
				sourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)2||
				sourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)3
			)
			{
				if(entry.SourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)4)
				{
					if(
						(int)entry.ModType==803 ||
						(int)entry.ModType==802 ||
						(int)entry.ModType==801 ||
						(int)entry.ModType==806 ||
						(int)entry.ModType==804 ||
						(int)entry.ModType==805 ||
						(int)entry.ModType==809 ||
						(int)entry.ModType==807 ||
						(int)entry.ModType==808)
					{
						return sourceEventIcon;
					}
					else
					{
						return sourceIcon;
					}
				}
			}
			if(sourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)2&&
				entry.SourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)3)
			{
				return linkIcon;
			}
			switch(entry.ModType)
			{
				case(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)102:
					return deleteIcon;
				case(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)301:
					return addedIcon;
				case(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)302:
					return removedIcon;
				case(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)101:
					return createIcon;
				case(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)203:
					return renameIcon;
				case(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)201:
				case(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)204:
					return editIcon;
				default:
					return defaultIcon;
			}
		}
		string GetTypeText(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx entry)
		{
			if(sourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)2&&
				entry.SourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)3)
			{
				if(entry.ModType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)101)
				{
					return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("¢\u0099\u0099ljzy@\\FYSj\u0007;7\u000B\u0002\n","BjtÎÍ-$J[Êþ\u0017"),0,false);
				}
				if(entry.ModType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)102)
				{
					return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("\u00E8a\u0098\u0004\u00DDs1ke_\u00ED,","èa\u0098\u0003Ýs1keï,å"),0,false);
				}
				if(entry.ModType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)103)
				{
					if(string.IsNullOrEmpty(entry.NewValue))
					{
						return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("PKO[_)$/!5\u000C\u0004_*\u001AëââþÆåÙÙÕ\u0089\u00AD±¿\u008D","\u00BC.\u000C\u008Ap\u00AF\u00FC\u00B6\u0087\u00E3"),0,false);
					}
					else if(string.IsNullOrEmpty(entry.OldValue))
					{
						return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("¼\u0097dnh|\u007FB^XWQh\u000C0?\u0007\r<\u001E\u0010îÀòøÄÄ","×g÷º\u009A¶"),0,false);
					}
					else
					{
						return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "¬:\u001EÌ~¥ïÇ*"),0,false);
					}
				}
			}
			if(sourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)2||
			sourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)3)
			{
				if(entry.SourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)4)
				{
					if(entry.ModType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)101)
					{
						return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("Oft~xLORN('!x\u001C\0\u000F\u0017\u001DÁóúôÿËÇÔÖË","\u008D\u001F\u00A6[8\u00BA\u00EA\u00D2\u0003\u00A9"),0,false);
					}
					if(entry.ModType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)102)
					{
						return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("\u0092t\u0014\u00CF\u00F6\u00A7y\u001DY3","y%ÈçcFW3"),0,false);
					}
					if(entry.ModType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)103)
					{
						return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("ÿÖ¤®¨¼¿\u0082\u009E\u0098\u0097n)\\prBGT\\~2958\n\u0004\u0015\u0019\n","Id7Í[U$«\u0091^3&\u0094al\u000CÎ-"),0,false);
					}
					if((int)entry.ModType==501)
					{
						return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("","¢q\u0083?Lß\u001A"),0,false);
					}
				}
			}
			return entry.__x__x______xxx__xx__xx();
		}
		string GetDetailText(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx entry)
		{
			if(sourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)2&&
				entry.SourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)3)
			{
				string detail=entry.__x__xx___x____xxxxxxxxx();
				string otherName;
				if(entry.ExtraAId==thoughtId)
				{
					otherName=brain._xxx_____xx_xx__xxxx___x(entry.ExtraBId,((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)entry).CreationDateTime).Item;
				}
				else
				{
					otherName=brain._xxx_____xx_xx__xxxx___x(entry.ExtraAId,((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)entry).CreationDateTime).Item;
				}
				if(otherName==null)
				{
					WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x otherThought;
					if(entry.ExtraAId==thoughtId)
					{
						otherThought=brain._xxx__xxxx_xxxx_x_x_x__(entry.ExtraBId).Thought;
					}
					else
					{
						otherThought=brain._xxx__xxxx_xxxx_x_x_x__(entry.ExtraAId).Thought;
					}
					if(otherThought!=null)
					{
						otherName=Decode("\u008C","p\t~ß\u0006ÍE")+WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._x_xx__x_x_xx_x_xxx(otherThought.Name)+Decode("Ç","|h\u0019\u009C[ã\nV");
					}
					else
					{
						otherName=Decode("í","µ\u001CúéÈ\u009E")+WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("?\u0016äîèüÿÂÞØ×Ñè\u0089±·\u0087\u009D\u0095\u0093ªnba|J]~VS ","Ã\u001B\u0017|Yr\u009C1§Úi>\nG¾\u008B"),0,false)+Decode("½","\u0018s}×Öº\u001E");
					}
				}
				otherName=WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._x_xx__x_x_xx_x_xxx(otherName);
				if(!string.IsNullOrEmpty(detail) && !string.IsNullOrEmpty(otherName))
				{
					return detail+Decode("\u0019\u001C","\u0003Ûµ\u00A0'Ö7Fë£")+otherName;
				}
				else if(!string.IsNullOrEmpty(detail))
				{
					return detail;
				}
				return otherName;
			}
			return entry.__x__xx___x____xxxxxxxxx();
		}

		List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx> FilterEntries(List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx> source)
		{
			var result=new List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx>();
			WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx pendingRename=null;
			var items=source.ToArray();
			for(int i=0;i<items.Length;i++)
			{
				WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx entry=items[i];
				var previous=i>0?items[i-1]:null;
				if(entry.UserId!=Guid.Empty)
				{
					if(sourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)2)
					{
						if(previous != null && (int)previous.ModType == 203)
						{
							continue;
						}
						if((int)entry.ModType==203)
						{
							if(pendingRename!=null && ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)entry).CreationDateTime-((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)pendingRename).CreationDateTime<TimeSpan.FromMilliseconds(200))
							{
								pendingRename.OldValue=entry.OldValue;
								pendingRename=null;
								continue;
							}
							pendingRename=entry;
						}
					}
					if((int)entry.ModType==503 && items.Length>i+1)
					{
						WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx next=items[i+1];
						if(next.SourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)4&& next.ModType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)101 && ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)next).CreationDateTime-((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)entry).CreationDateTime<TimeSpan.FromMilliseconds(200))
						{
							continue;
						}
					}
					if(entry.SourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)4&&
						(int)entry.ModType==501 &&
						items.Length>i+1)
					{
						WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx following=items[i+1];
						if(following.SourceType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x)4&& following.ModType==(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx._x_____xxx____xxx__xx___)101 && ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)following).CreationDateTime-((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)entry).CreationDateTime<TimeSpan.FromMilliseconds(200))
						{
							continue;
						}
					}
					result.Add(entry);
				}
			}
			return result;
		}
		
		public void ____xxx_x_xx__xx_xxxxxxx(Guid thoughtId,WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x sourceType,List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxxx_____x___xx___xxx> history=null)
		{
			this.sourceType=sourceType;
			this.thoughtId=thoughtId;
			if(history==null)
			{
				entries=brain._xxxxxxx__xxx_xxxxxxxx(thoughtId,-1,true).Item;
			}
			else
			{
				entries=history;
			}
			entries=FilterEntries(entries);
			MinHeight=(entries.Count)*_xx__xx___xx_x___x_x_x_x+____x_xxxx_xxx__x_x_x_x_*2;
			foreach(Guid userId in entries.Select(entry=>entry.UserId).Distinct())
			{
				WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_xx_______xxxxxx___ user=brain._x___x_xxxxx_x__x____xx(userId);
				users[userId]=user;
			}
			QueueDraw();
		}
	}
}
