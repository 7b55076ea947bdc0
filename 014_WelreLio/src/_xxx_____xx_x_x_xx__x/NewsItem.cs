using System;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
	public class NewsItem
	{
		private NewsItem.PriorityLevel _priority;

		public Guid Id { get; set; }
		public Guid ItemId { get; set; }
		public Guid LinkedId { get; set; }
		public Guid OwnerId { get; set; }
		public _x___x_x__x_xx_x__xxx_ Kind { get; set; }

		public string Text { get; set; }

		public int Progress { get; set; }

		public NewsItem.PriorityLevel Priority
		{
			set
			{
				_priority = value;
				int weight = 1;

				switch (_priority)
				{
					case NewsItem.PriorityLevel.None:
						weight = 0;
						break;
					case NewsItem.PriorityLevel.Low:
						weight = 1;
						break;
					case NewsItem.PriorityLevel.Normal:
						weight = 500;
						break;
					case NewsItem.PriorityLevel.High:
						weight = 2000;
						break;
					case NewsItem.PriorityLevel.Urgent:
						weight = 3000;
						break;
				}

				PriorityWeight = weight;
			}
		}

		public int PriorityWeight { get; private set; }
		public bool IsInProgress => Progress > -1 && Progress < 100;

		public NewsItem()
		{
			Progress = -1;
		}

		public _x__xx_xxxx___x_x_xx____ Info { get; set; }
		public int Index { get; set; }
		public _x__xx_xxxx___x_x_xx____ ExtraInfo { get; set; }

		public bool Matches(Guid ownerId,
			Guid? itemId,
			Guid? linkedId, _x___x_x__x_xx_x__xxx_? kind)
		{
			return Matches(this, ownerId, itemId,
				linkedId,
				kind);
		}

		/// <summary>
		///     There are no out parameters, you simply set them and we set all of the IDs for a news item,
		///     including the parent or child that we want to set it to make it "more New"
		/// </summary>
		public static NewsItem CreateGeneral(string text,
			NewsItem.PriorityLevel priority, _x__xx_xxxx___x_x_xx____ info)
		{
			return Initialize(new NewsItem
			{
				Kind = _x___x_x__x_xx_x__xxx_.__x___x____x_____xx
			}, text, priority, info);
		}

		/// <summary>
		///     There are no out parameters, you simply set them and we set all of the IDs for a news item,
		///     including the parent or child that we want to set it to make it "more New"
		/// </summary>
		public static NewsItem CreateItemNews(string text,
			Guid itemId, NewsItem.PriorityLevel priority,
			_x__xx_xxxx___x_x_xx____ info)
		{
			return Initialize(new NewsItem
			{
				Kind = _x___x_x__x_xx_x__xxx_._x_x__xxx_xxx___x_x____x,
				ItemId = itemId
			}, text, priority, info);
		}

		/// <summary>
		///     There are no out parameters, you simply set them and we set all of the IDs for a news item,
		///     including the parent or child that we want to set it to make it "more New"
		/// </summary>
		public static NewsItem CreateItemUpdate(string text, Guid itemId,
			NewsItem.PriorityLevel priority, _x__xx_xxxx___x_x_xx____ info)
		{
			return Initialize(new NewsItem
			{
				Kind = _x___x_x__x_xx_x__xxx_.___xx___x_xxx_xxx__xxx, ItemId = itemId
			}, text, priority, info);
		}

		/// <summary>
		///     There are no out parameters, you simply set them and we set all of the IDs for a news item,
		///     including the parent or child that we want to set it to make it "more New"
		/// </summary>
		public static NewsItem CreateLinkNews(string text, Guid linkedId,
			Guid ownerId,
			NewsItem.PriorityLevel priority, _x__xx_xxxx___x_x_xx____ info)
		{
			return Initialize(new NewsItem
			{
				Kind = _x___x_x__x_xx_x__xxx_._xx_xx_xx__xxx_xx_xxx__,
				LinkedId = linkedId,
				OwnerId = ownerId
			}, text, priority, info);
		}

		/// <summary>
		///     There are no out parameters, you simply set them and we set all of the IDs for a news item,
		///     including the parent or child that we want to set it to make it "more New"
		/// </summary>
		public static NewsItem CreateOwnerNews(string text, Guid ownerId,
			NewsItem.PriorityLevel priority,
			_x__xx_xxxx___x_x_xx____ info)
		{
			return Initialize(new NewsItem
			{
				Kind = _x___x_x__x_xx_x__xxx_._x__x_x_xxxx______xxx, OwnerId = ownerId
			}, text, priority, info);
		}

		private static NewsItem Initialize(NewsItem item,
			string text, NewsItem.PriorityLevel priority,
			_x__xx_xxxx___x_x_xx____ info)
		{
			item.Id = Guid.NewGuid();
			item.Text = text;
			item.Priority = priority;
			item.Info = info;
			return item;
		}

		/// <summary>
		///     Try to find a match rather than replaces... if wrong type or ownerId don't match then don't replace
		/// </summary>
		public static bool Matches(NewsItem item, Guid ownerId,
			Guid? itemId,
			Guid? linkedId, _x___x_x__x_xx_x__xxx_? kind)
		{
			var matches = false;

			if (kind.HasValue && item.Kind != kind)
			{
			}
			else
			{
				if (item.Kind == _x___x_x__x_xx_x__xxx_.__x___x____x_____xx)
				{
					matches = true;
				}
				else if (item.Kind == _x___x_x__x_xx_x__xxx_._x_x__xxx_xxx___x_x____x)
				{
					if (item.ItemId == itemId)
					{
						matches = true;
					}
				}
				else if (item.Kind == _x___x_x__x_xx_x__xxx_._xx_xx_xx__xxx_xx_xxx__)
				{
					if (item.LinkedId == linkedId &&
					    item.OwnerId == ownerId)
					{
						matches = true;
					}
				}
				else if (item.Kind == _x___x_x__x_xx_x__xxx_._x__x_x_xxxx______xxx &&
				         item.OwnerId == ownerId)
				{
					matches = true;
				}
				else if (item.Kind == _x___x_x__x_xx_x__xxx_.___xx___x_xxx_xxx__xxx &&
				         item.ItemId == itemId)
				{
					matches = true;
				}
			}

			return matches;
		}

		public enum PriorityLevel
		{
			None,
			Low,
			Normal,
			High,
			Urgent
		}
	}
}
