/*
 * Shows a table of recorded modifications for one source entity, one row per change, painted
 * directly onto an Xwt canvas. LoadModifications must run first: it stores the source id and type,
 * gets or accepts the list, runs it through FilterModifications, caches each distinct user and
 * requests a repaint. OnDraw then lays out each row in column order: avatar and name, icon, action
 * text, detail text, date and a coloured time badge. The row helpers branch on the stored source
 * type, so snapshot and link views word and mark the same change differently. Every literal string
 * passes through DecodeString before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xwt;
using WelreLio;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Data;
using ModificationType = WelreLio.Core.Model.ModificationObject.ModificationType;

namespace WelreLio.Activities
{
	public class RecentActivityView:Canvas
	{
		private BrainContext _brain;
		private bool _showUser;

		private bool _showTime;

		private const double ColumnGap=5;

		private const double TextGap=5;

		private const double IconSize=16;

		private const double AvatarSize=20;

		private const double CornerRadius=5;

		/// <summary>
		/// Set by LoadModifications. GetIcon, GetActionText, GetDetailText and FilterModifications
		/// compare against these values, so they hold meaning only after a load.
		/// </summary>
		private Guid _sourceId;

		private EntityType _sourceType;

		private List<ModificationObject> _modifications;

		/// <summary>
		/// The five ratios are relative column widths. OnDraw divides each by the sum of the
		/// visible ones, so only their proportions matter.
		/// </summary>
		private const double UserColumnRatio=0.15;

		private const double ActionColumnRatio=0.2;

		private const double DetailColumnRatio=0.34;

		private const double DateColumnRatio=0.09;

		private const double TimeColumnRatio=0.08;

		public double ContentPadding = 15;

		public double RowHeight=30;

		private readonly Color SeparatorColor=new Color(0.75,0.75,0.75);

		/// <summary>
		/// Filled in LoadModifications for every user id in the filtered list. OnDraw and
		/// GetUserName index it directly, so a row whose user was never loaded cannot be drawn.
		/// </summary>
		private Dictionary<Guid,UserObject> _users=new Dictionary<Guid,UserObject>();

		/// <summary>
		/// Each icon is loaded once per view instance, from a name produced by DecodeString.
		/// </summary>
		private Xwt.Drawing.Image _thoughtIcon=ImageLoader.Load(DecodeString("[~xfYSP.i\n0/\u0008\u001E\u001E\u0008QÏàõüÇÚ\u009Eÿ×¶¸¼¨\u0098Æ®\u0082\u0089do{wDF[\u0018M*,","\n=Qvä\u007Fþ"),true);

		private Xwt.Drawing.Image _defaultIcon=ImageLoader.Load(DecodeString("ÅðúäßÕÒ¬ç\u0094²\u00AD\u008E\u0098\u009C\u008A,@}vy@_\u001Dr(;;9/\u001DE1\u0011áééðø\u008DÚßß","y<\u000EÍ\u001CØ"),true);

		private Xwt.Drawing.Image _noteIcon=ImageLoader.Load(DecodeString("TokWnBC_\u0016{#>?/\r\u0019^>\u0013äëöé\u008FüÀÙÑ¦ª\u00A0÷®\u0086\u0098\u009C\u009Be\u007Fw7aDZ\\J\">4\u000C&\u0016\u0008Z\u000Bìî","\u0019\u0011&¯"),true);

		private Xwt.Drawing.Image _addIcon=ImageLoader.Load(DecodeString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÃüùøÃÞ\u009Aó«º¤¸¬\u009CÂ°\u0088ghdrz\u000B\\]]",""),true);

		private Xwt.Drawing.Image _removeIcon=ImageLoader.Load(DecodeString("","UD»q\u009C\u008DvÌ"),true);

		private Xwt.Drawing.Image _importIcon=ImageLoader.Load(DecodeString("bU!\t 8\t\t@1\u0019ðáå÷ï\u0088äÙÚ¥¬£ù\u0096\u008C\u009F\u0087\u0095pp>QqWK\\No8!1","hÖ\u0005ñyÚÔ"),true);

		private Xwt.Drawing.Image _linkIcon=ImageLoader.Load(DecodeString("~Y]}4,=5L-\u0015\u0004\u0015ñãã´èÅÎÑØ·å\u009A°\u0093\u0093\u0081\u0087\u0085*G{wKBJ\u001BL--","¥ÅéÔÖÃ@ì"),true);

		private Xwt.Drawing.Image _attributeIcon=ImageLoader.Load(DecodeString("","ìwEêíAY"),true);

		private Xwt.Drawing.Image _syncIcon=ImageLoader.Load(DecodeString("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5kDQP[6b\u001B3\u0012\u001C\0\u0004\u0004ªÙ÷ôÅÊÌÐÎ¦®ÿ¨±\u0081","Üsåt@\u0015Â"),true);

		private Xwt.Drawing.Image _contentIcon=ImageLoader.Load(DecodeString("HKOsJ^/#z\u001F\u0007\u001A\u001B\u0003\u0011õ¢Ú÷ÀÏÊÅ\u0093\u008C¢¡\u00AD\u008F\u0095\u0097Û¿kg}kEC\0ER$","\u001C\u000E.Ãgçb\nÊ"),true);

		/// <summary>
		/// The width is stored as WidthRequest, and OnDraw derives all column positions from that
		/// value rather than from the allocated size.
		/// </summary>
		public RecentActivityView(bool showUser,bool showTime,BrainContext brain,double width,Color backgroundColor)
		{
			_showUser=showUser;
			_showTime=showTime;
			_brain=brain;
			base.WidthRequest=width;
			base.BackgroundColor=backgroundColor;
		}

		/// <summary>
		/// Draws nothing until a list has been loaded. The i value is the top of the current row
		/// and advances by RowHeight each time.
		/// </summary>
		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			if(_modifications==null)
			{
				return;
			}
			ctx.SetColor(Theme.TextColor);
			double i=ContentPadding;
			double width=base.WidthRequest-ContentPadding*2;
			// The 21 reserves space for the 16-pixel icon plus its 5-pixel gap. The 25 reserves
			// space for the 20-pixel avatar plus its gap when the user column shows.
			double unit=width-21;
			if(_showUser)
			{
				unit-=25;
			}
			// The value 0.54 is the action ratio (0.2) plus the detail ratio (0.34). With both
			// optional column groups shown, the total becomes 0.86, so the action column gets
			// unit×0.2/0.86. The text columns together then fill exactly unit.
			double totalunit=0.54d;
			if(_showUser)
			{
				totalunit+=UserColumnRatio;
			}
			if(_showTime)
			{
				totalunit+=DateColumnRatio+TimeColumnRatio;
			}
			using(TextLayout layout=new TextLayout(this))
			{
				layout.Font=layout.Font.WithSize(12);
				layout.Trimming=TextTrimming.WordElipsis;
				// A sample string is measured only to get one line's height. The text is centred
				// vertically in the row with textmargin, e.g. (30−14)/2=8 for a 14-pixel line.
				layout.Text=DecodeString("¤\u0092\u008Dr-|~KNXC","");
				double textheight=layout.GetSize().Height;
				layout.Height=textheight;
				double textmargin=(RowHeight-textheight)/2;
				// An empty list still gets a top separator and one centred localized message row.
				if(_modifications.Count==0)
				{
					ctx.SetColor(SeparatorColor);
					// The half-pixel offset puts the 1-pixel line on a pixel centre, so it renders
					// as a single crisp line.
					ctx.MoveTo(ContentPadding-5,i+0.5);
					ctx.LineTo(ContentPadding+width+5,i+0.5);
					ctx.Stroke();
					ctx.SetColor(Theme.TextColor);
					layout.Text=Localizer.GetText(DecodeString("","r'"),0,false);
					double messageWidth=layout.GetSize().Width;
					ctx.DrawTextLayout(layout,(base.WidthRequest-messageWidth)/2,i+textmargin);
					i+=RowHeight;
				}
				string lastDate=null;
				foreach(ModificationObject modification in _modifications)
				{
					double x=ContentPadding;
					double w;
					if(_showUser)
					{
						double o=x+AvatarSize+5;
						w=o-x-5;
						// The callback asks for a repaint, so an avatar delivered later replaces
						// whatever image was returned now.
						Image avatar=AvatarProvider.Default.GetAvatar(_users[modification.UserId],()=>{
							base.QueueDraw();
						});
						ctx.DrawImage(avatar,x,i+(RowHeight-AvatarSize)/2,AvatarSize,AvatarSize,1);
						x=o;
						double i_=x+unit*UserColumnRatio/totalunit;
						w=i_-x-5;
						layout.Text=GetUserName(modification);
						layout.Width=w;
						ctx.DrawTextLayout(layout,x,i+textmargin);
						x=i_;
					}
					double rx=x+IconSize+5;
					w=rx-x-5;
					ctx.DrawImage(GetIcon(modification),x,i+(RowHeight-IconSize)/2,IconSize,IconSize,1);
					x=rx;
					double a=x+unit*ActionColumnRatio/totalunit;
					w=a-x-5;
					layout.Text=GetActionText(modification);
					layout.Width=w;
					ctx.DrawTextLayout(layout,x,i+textmargin);
					x=a;
					double b=x+unit*DetailColumnRatio/totalunit;
					w=b-x;
					if(_showTime)
					{
						// Without the time columns the detail column is the last one, so it keeps
						// its full width.
						w-=+5;
					}
					layout.Text=GetDetailText(modification);
					layout.Width=w;
					ctx.DrawTextLayout(layout,x,i+textmargin);
					x=b;
					if(_showTime)
					{
						double c=x+unit*DateColumnRatio/totalunit;
						w=c-x-5;
						string date=DateFormatter.FormatDate(((BaseObject)modification).CreationDateTime.ToLocalTime(),false);
						// A separator is drawn above the first row and above every row whose
						// formatted local date differs from the row before. This groups the rows
						// by day.
						if(lastDate!=date)
						{
							ctx.SetColor(SeparatorColor);
							ctx.MoveTo(ContentPadding-5,i+0.5);
							ctx.LineTo(ContentPadding+width+5,i+0.5);
							ctx.Stroke();
							ctx.SetColor(Theme.TextColor);
						}
						layout.Text=date;
						// Clears the width set for the previous column, so the measured width is
						// the text's own. The date is then right-aligned in its column with x+w−s.
						layout.Width=-1;
						double s=layout.GetSize().Width;
						ctx.DrawTextLayout(layout,x+w-s,i+textmargin);
						lastDate=date;
						x=c;
						double d=x+unit*TimeColumnRatio/totalunit;
						w=d-x;
						// The badge is inset 6 pixels from the top and bottom of the row. It is
						// filled with the time-of-day colour and outlined in gray.
						ctx.RoundRectangle(x+0.5f,i+6.5f,w-1,RowHeight-12,CornerRadius);
						Color timeColor = GetTimeColor(((BaseObject)modification).CreationDateTime.ToLocalTime());
						ctx.SetColor(timeColor);
						ctx.FillPreserve();
						ctx.SetColor(Colors.Gray);
						ctx.Stroke();
						// Picks white text on dark fills, where the RGB components sum below 2. At
						// hour 3 the fill is about (0.455, 0.35, 0.35), which sums to 1.155, so
						// the text is white.
						bool isDark = timeColor.Red+timeColor.Green+timeColor.Blue <2;
						layout.Text=Localizer.FormatTime(((BaseObject)modification).CreationDateTime.ToLocalTime(),false,false,true,false);
						layout.Width=-1;
						double textwidth=layout.GetSize().Width;
						ctx.SetColor(isDark?Colors.White:Colors.Black);
						ctx.DrawTextLayout(layout,x+(w-textwidth)/2,i+textmargin);
						ctx.SetColor(Theme.TextColor);
						x=d;
					}
					i+=RowHeight;
				}
				if(_showTime)
				{
					ctx.SetColor(SeparatorColor);
					ctx.MoveTo(ContentPadding-5,i+0.5);
					ctx.LineTo(ContentPadding+width+5,i+0.5);
					ctx.Stroke();
					ctx.SetColor(Theme.TextColor);
				}
			}
		}

		/// <summary>
		/// Returns an empty name for the current user's own changes. Otherwise it falls back to the
		/// raw id when no user was found, then to the username when there is no first name. In all
		/// other cases it joins first and last name with a decoded separator.
		/// </summary>
		private string GetUserName(ModificationObject modification)
		{
			if(modification.UserId==UserSession.Current.UserId)
			{
				return "";
			}
			if(_users[modification.UserId] is null)
			{
				return modification.UserId.ToString();
			}
			if(string.IsNullOrEmpty(_users[modification.UserId].FirstName))
			{
				return _users[modification.UserId].Username;
			}
			return _users[modification.UserId].FirstName+DecodeString("7","Dq\u0010Qñhz")+_users[modification.UserId].LastName;
		}

		/// <summary>
		/// XORs each character with (s + 7·i) mod 255, where s is the sum of the first four key
		/// characters. For example, if s were 300, characters 0 and 1 would be XORed with 45 and
		/// 52.
		/// </summary>
		private static string DecodeString(string data,string key)
		{
			char nd=(char)(key[0]+key[1]+key[2]+key[3]);
			char[] chars=data.ToCharArray();
			for(int i=0;i<chars.Length;i++)
			{
				chars[i]=(char)(chars[i]^(nd+i*7)%255);
			}
			return new string(chars);
		}

		/// <summary>
		/// TimeOfDay.Hours is a whole hour, so the colour changes in hourly steps.
		/// </summary>
		private Color GetTimeColor(DateTime time)
		{
			return GetTimeColor(time.TimeOfDay.Hours);
		}

		/// <summary>
		/// Interpolates through four six-hour segments: black at midnight, reddish (0.91, 0.7, 0.7)
		/// at 6, white at noon, bluish (0.7, 0.7, 0.91) at 18, and back toward black. For example,
		/// hour 9 gives (0.955, 0.85, 0.85).
		/// </summary>
		private Color GetTimeColor(double hour)
		{
			double x=1;
			double zero=0;
			double low=0.7d;
			double high=(x-low)*0.7+low;
			if(hour<6)
			{
				return Blend(new Color(zero,zero,zero),new Color(high,low,low),hour/6);
			}
			if(hour<12)
			{
				return Blend(new Color(high,low,low),new Color(x,x,x),(hour-6)/6);
			}
			if(hour<18)
			{
				return Blend(new Color(x,x,x),new Color(low,low,high),(hour-12)/6);
			}
			return Blend(new Color(low,low,high),new Color(zero,zero,zero),(hour-18)/6);
		}

		/// <summary>
		/// A linear blend per channel: amount 0 returns from, and amount 1 returns to.
		/// </summary>
		private Color Blend(Color from,Color to,double amount)
		{
			return new Color(from.Red*(1-amount)+to.Red*amount,from.Green*(1-amount)+to.Green*amount,from.Blue*(1-amount)+to.Blue*amount);
		}

		/// <summary>
		/// Checks are ordered. First, thought changes inside a snapshot or link view get the
		/// attribute icon for tag, type and label changes and the thought icon for anything else.
		/// Next, link changes inside a snapshot get the link icon. Only then is the icon chosen by
		/// modification type.
		/// </summary>
		private Image GetIcon(ModificationObject modification)
		{
			if(_sourceType==EntityType.SnapShot||_sourceType==EntityType.Link)
			{
				if(modification.SourceType==EntityType.Thought)
				{
					switch(modification.ModType)
					{
						case ModificationType.TagChanged:
						case ModificationType.TagRemoved:
						case ModificationType.TagAdded:
						case ModificationType.TypeChanged:
						case ModificationType.TypeAdded:
						case ModificationType.TypeRemoved:
						case ModificationType.LabelChanged:
						case ModificationType.LabelAdded:
						case ModificationType.LabelRemoved:
						   return _attributeIcon;
					}
					return _thoughtIcon;
				}
			}
			if(_sourceType==EntityType.SnapShot&&modification.SourceType==EntityType.Link)
			{
				return _linkIcon;
			}
			switch(modification.ModType)
			{
				case ModificationType.Removed:
				return _removeIcon;
				case ModificationType.Imported:
				return _importIcon;
				case ModificationType.Synced:
				return _syncIcon;
				case ModificationType.Added:
				return _addIcon;
				case ModificationType.NoteEdited:
				return _noteIcon;
				case ModificationType.ContentAdded:
				case ModificationType.ContentChanged:
				return _contentIcon;
				default:
				return _defaultIcon;
			}
		}

		/// <summary>
		/// Replaces the generic description with localized wording only in two cases: link changes
		/// viewed from a snapshot, and thought changes viewed from a snapshot or link. Any
		/// modification type not listed in these branches falls through to GetDescription.
		/// </summary>
		private string GetActionText(ModificationObject modification)
		{
			if(_sourceType==EntityType.SnapShot&&modification.SourceType==EntityType.Link)
			{
				if(modification.ModType==ModificationType.Added)
				{
					return Localizer.GetText(DecodeString("àÛß«¯¹´¿\u0091\u0085\u009C\u0094,Eyyu@H",""),0,false);
				}
				if(modification.ModType==ModificationType.Removed)
				{
					return Localizer.GetText(DecodeString("×ÎÌÆÐÔ§ª¦°\u008F\u0089À\u00A0\u0092hb|rEC","î(~\u0005NK\u0005A^"),0,false);
				}
				if(modification.ModType==ModificationType.Changed)
				{
					// An empty new value is checked before an empty old value, so a change with
					// both empty takes the first wording.
					if(string.IsNullOrEmpty(modification.NewValue))
					{
						return Localizer.GetText(DecodeString("ÎåõñùÏÎÕÏ«¦¾ù\u008C\u0080\u0081\u009C\u008Cgm\\~pN`RX$$","\u008A¹zÄ\u0008PQ"),0,false);
					}
					if(string.IsNullOrEmpty(modification.OldValue))
					{
						return Localizer.GetText(DecodeString("ô¯£§³µ\u0080\u008B\u0085\u0091oi TxGOUtV(&\u0018:\0\u000C\u001C","-þºÒ\u0008rÀ"),0,false);
					}
					return Localizer.GetText(DecodeString("6ííùñ÷ÆÍÇÓ®¦á\u0095µ\u0085\u0085\u0095\u009CeDfxvhJP\\,",""),0,false);
				}
			}
			if(_sourceType==EntityType.SnapShot||_sourceType==EntityType.Link)
			{
				if(modification.SourceType==EntityType.Thought)
				{
					if(modification.ModType==ModificationType.Added)
					{
						return Localizer.GetText(DecodeString("JaquECRYK/\":u#\r\u0014\u0012\u001AÄøçûÂÀÂÓÓ°",""),0,false);
					}
					if(modification.ModType==ModificationType.Removed)
					{
						return Localizer.GetText(DecodeString("ØóÇÃ×ÑÜ§¹½´\u008CÇ¢\u0092\u0093i{q\u007Fc]DV]-!64\u0015","Æp\u009CÁ\n³s»\u009A"),0,false);
					}
					if(modification.ModType==ModificationType.Changed)
					{
						return Localizer.GetText(DecodeString("",""),0,false);
					}
					if(modification.ModType==ModificationType.DataEdited)
					{
						return Localizer.GetText(DecodeString("PKO[_)$/!5\u000C\u0004_5\u0010âäòòÇÍñÃÊ¤¯»·\u0084\u0086\u009B",""),0,false);
					}
				}
			}
			return modification.GetDescription();
		}

		/// <summary>
		/// For link changes viewed from a snapshot, the detail names the thought at the other end
		/// of the link. The model's details text is shown before it when both are present.
		/// </summary>
		private string GetDetailText(ModificationObject modification)
		{
			if(_sourceType==EntityType.SnapShot&&modification.SourceType==EntityType.Link)
			{
				string details=modification.GetDetails();
				string otherName;
				// The other end is whichever of ExtraAId and ExtraBId is not the source. Its name
				// is looked up as of the modification's creation time.
				if(modification.ExtraAId==_sourceId)
				{
					otherName=_brain.GetThoughtName(modification.ExtraBId,((BaseObject)modification).CreationDateTime).Item;
				}
				else
				{
					otherName=_brain.GetThoughtName(modification.ExtraAId,((BaseObject)modification).CreationDateTime).Item;
				}
				// If no historical name exists, the thought's current name is used, wrapped in
				// decoded delimiters. If the thought itself is gone, a localized placeholder
				// wrapped the same way is used instead.
				if(otherName==null)
				{
					ThoughtObject thought;
					if(modification.ExtraAId==_sourceId)
					{
						thought=_brain.GetThought(modification.ExtraBId).Thought;
					}
					else
					{
						thought=_brain.GetThought(modification.ExtraAId).Thought;
					}
					if(thought is not null)
					{
						otherName=DecodeString("\u001A","Å\u001Fîm6d!")+TextHelper.Clean(thought.Name)+DecodeString("$","\u001DÙ\"`§");
					}
					else
					{
						otherName=DecodeString("\"","")+Localizer.GetText(DecodeString("ÚñÁÅÕÓ¢©»¿²\u008AÅ¶\u009Cmm{sypC]L'/:\u001B=\u000E\u000F","ÍXò~AÕ"),0,false)+DecodeString(">","d\u000BR¡F4\u008Cù«è");
					}
				}
				otherName=TextHelper.Clean(otherName);
				if(!string.IsNullOrEmpty(details)&&!string.IsNullOrEmpty(otherName))
				{
					return details+DecodeString("\u0004\u000F","º}þðé")+otherName;
				}
				if(!string.IsNullOrEmpty(details))
				{
					return details;
				}
				return otherName;
			}
			return modification.GetDetails();
		}

		/// <summary>
		/// Builds a new list and leaves the input unchanged, except that a merged note edit
		/// overwrites the OldValue of the entry kept before it.
		/// </summary>
		private List<ModificationObject> FilterModifications(List<ModificationObject> modifications)
		{
			List<ModificationObject> result=new List<ModificationObject>();
			ModificationObject lastNoteEdit=null;
			ModificationObject[] items=modifications.ToArray();
			for(int index=0;index<items.Length;index++)
			{
				ModificationObject item=items[index];
				ModificationObject previous=index>0?items[index-1]:null;
				// Entries without a user id are dropped in every view.
				if(item.UserId==Guid.Empty)
				{
					continue;
				}
				if(_sourceType==EntityType.SnapShot)
				{
					// In snapshot views, the entry right after a note edit is dropped. Its
					// position in the input decides this, whether or not the note edit itself was
					// kept.
					if(previous is not null&&previous.ModType==ModificationType.NoteEdited)
					{
						continue;
					}
					if(item.ModType==ModificationType.NoteEdited)
					{
						// Two note edits less than 200 ms apart collapse into the earlier one,
						// which takes the later one's OldValue. Clearing lastNoteEdit stops a
						// third edit from merging into the same entry.
						if(lastNoteEdit is not null&&((BaseObject)item).CreationDateTime-((BaseObject)lastNoteEdit).CreationDateTime<TimeSpan.FromMilliseconds(200d))
						{
							lastNoteEdit.OldValue=item.OldValue;
							lastNoteEdit=null;
							continue;
						}
						lastNoteEdit=item;
					}
				}
				// A data removal followed within 200 ms by a thought being added is dropped,
				// leaving only the addition. The same rule applies below to a thought data edit
				// followed within 200 ms by a thought addition.
				if(item.ModType==ModificationType.DataRemoved&&items.Length>index+1)
				{
					ModificationObject next=items[index+1];
					if(next.SourceType==EntityType.Thought&&next.ModType==ModificationType.Added&&((BaseObject)next).CreationDateTime-((BaseObject)item).CreationDateTime<TimeSpan.FromMilliseconds(200d))
					{
						continue;
					}
				}
				if(item.SourceType==EntityType.Thought&&item.ModType==ModificationType.DataEdited&&items.Length>index+1)
				{
					ModificationObject next=items[index+1];
					if(next.SourceType==EntityType.Thought&&next.ModType==ModificationType.Added&&((BaseObject)next).CreationDateTime-((BaseObject)item).CreationDateTime<TimeSpan.FromMilliseconds(200d))
					{
						continue;
					}
				}
				result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// When no list is passed, the brain context is asked for this source's modifications. The
		/// filtered result replaces any previous list.
		/// </summary>
		public void LoadModifications(Guid sourceId,EntityType sourceType,List<ModificationObject> modifications=null)
		{
			_sourceType=sourceType;
			_sourceId=sourceId;
			if(modifications==null)
			{
				_modifications=_brain.GetModifications(sourceId,-1,true).Item;
			}
			else
			{
				_modifications=modifications;
			}
			_modifications=FilterModifications(_modifications);
			// Reserves one RowHeight per row plus padding above and below. For example, 10 rows
			// give 10×30+2×15=330.
			base.MinHeight=_modifications.Count*RowHeight+ContentPadding*2;
			// Each distinct user is fetched once and stored in _users, which must hold every row's
			// user before OnDraw runs.
			foreach(Guid userId in _modifications.Select((ModificationObject modification)=>{return modification.UserId;}).Distinct())
			{
				UserObject user=_brain.GetUser(userId);
				_users[userId]=user;
			}
			base.QueueDraw();
		}
	}
}
