/*
 * Holds one concept map in memory: a central thought card, a list of cards per category, and the
 * links, groups, word vectors and project proofs that go with them. Cards enter through AddCard or
 * AddPrivateField. They are read back through the Cards, AllCards and CardsWithCurrent
 * enumerations, which differ in whether the central thought and the common-other list are
 * included; none of them includes the private field list. Refresh gives the central thought the
 * given layout depth and the other cards one level deeper, then calls LoadLinks. LoadLinks drops
 * hierarchical links that do not point to a deeper card, prunes cards and links left dangling, and
 * can shorten titles. Depths must be on the ILayout before LoadLinks runs, and pruning reads
 * CurrentThought.Id, so the central thought must be set by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___x_x_x___x___x__x_x_x;
using WelreLio.__x_____xx_x__x_x_x_x_x.___x__xxx_x__xxx_xx___;
using WelreLio.__xxx____x_xx_x_____.__x_x___x__x_x__x_x.___xxx_x_x___xx_x__xx_x;
using WelreLio.__xxx____x_xx_x_____.__x_x___x__x_x__x_x.__xxxx_xx_xx_x___xx___;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxxxxx_xxxx_x_x____3;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_xx__x__xx_x__;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x__x_x_xx_____x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xx_xxxxxxx______x_;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
{
	/// <summary>
	/// 概念地图的数据模型
	/// </summary>
	public class ConceptMap
	{
		/// <summary>
		/// 中心思维的引用
		/// </summary>
		public ConceptCard CurrentThought { get; set; }
		
		/// <summary>
		/// 概念卡片的引用集合
		/// </summary>
		public List<ConceptCard> ConceptCards { get; private set; }
		
		/// <summary>
		/// 概念公共三级类目卡片引用集合
		/// </summary>
		public List<ConceptCard> CommonCatalogCards { get; private set; }
		
		/// <summary>
		/// 概念公共其他卡片引用集合
		/// </summary>
		public List<ConceptCard> CommonOtherCards { get; private set; }
		
		/// <summary>
		/// 概念私有标签引用集合
		/// </summary>
		public List<ConceptCard> PrivateLabelCards { get; private set; }
		
		/// <summary>
		/// 概念私有字段引用集合
		/// </summary>
		public List<ConceptCard> PrivateFieldCards { get; private set; }

		/// <summary>
		/// 自定义中心思维的引用
		/// </summary>
		public ConceptCard CustomCentralThought { get; set; }

		/// <summary>
		/// 概念链接的引用集合
		/// </summary>
		public List<ConceptLink> Links { get; private set; }

		/// <summary>
		/// 概念分组的引用集合
		/// </summary>
		public List<ConceptGroup> Groups { get; private set; }

		/// <summary>
		/// 用于卡片布局排序的词向量表
		/// </summary>
		public Dictionary<Guid, int[]> WordVectors { get; set; }
		
		/// <summary>
		/// 项目证据的引用集合
		/// </summary>
		public List<ProjectProof> ProjectProofs { get; private set; }

		/// <summary>
		/// 当前卡片关系图布局是否被锁定
		/// </summary>
		public bool IsLayoutLocked { get; private set; }

		/// <summary>
		/// 概念地图构造函数
		/// </summary>
		/// <param name="isLayoutLocked">当前卡片关系图布局是否被锁定</param>
		public ConceptMap(bool isLayoutLocked)
		{
			// Every collection is created here, so none starts out null. IsLayoutLocked can only
			// be set through this constructor.
			IsLayoutLocked = isLayoutLocked;
			ConceptCards = new List<ConceptCard>();
			CommonCatalogCards = new List<ConceptCard>();
            CommonOtherCards = new List<ConceptCard>();
            PrivateLabelCards = new List<ConceptCard>();
			PrivateFieldCards = new List<ConceptCard>();
			Links = new List<ConceptLink>();
			Groups = new List<ConceptGroup>();
			WordVectors = new Dictionary<Guid, int[]>();
            ProjectProofs = new List<ProjectProof>();
		}
		
		/// <summary>
		/// 获取概念卡片集合的迭代器
		/// </summary>
		public IEnumerable<ConceptCard> Cards
		{
			// Yields the concept, common catalog and private label lists in that order. It leaves
			// out the central thought, the common-other cards and the private field cards, so
			// Refresh assigns depths only to these three lists.
			get
			{
				foreach (ConceptCard card in ConceptCards)
				{
					yield return card;
				}
                
				foreach (ConceptCard card in CommonCatalogCards)
				{
					yield return card;
				}

				foreach (ConceptCard card in PrivateLabelCards)
				{
					yield return card;
				}
			}
		}

		/// <summary>
		/// 获取包含中心思维在内的全部概念卡片的迭代器
		/// </summary>
		public IEnumerable<ConceptCard> AllCards
		{
			// Yields the central thought when it is set, then the same three lists as Cards, then
			// the common-other cards. FindCard and ConvertTitles search and group cards in this
			// order.
			get
			{
				if (CurrentThought != null)
				{
					yield return CurrentThought;
				}

				foreach (ConceptCard card in ConceptCards)
				{
					yield return card;
				}
                
				foreach (ConceptCard card in CommonCatalogCards)
				{
					yield return card;
				}

				foreach (ConceptCard card in PrivateLabelCards)
				{
					yield return card;
				}

				foreach (ConceptCard card in CommonOtherCards)
				{
					yield return card;
				}
			}
		}

		/// <summary>
		/// 获取包含中心思维在内、不含公共其他卡片的概念卡片集合的迭代器
		/// </summary>
		public IEnumerable<ConceptCard> CardsWithCurrent
		{
			// Matches AllCards except that the common-other cards are not yielded.
			get
			{
				if (CurrentThought != null)
				{
					yield return CurrentThought;
				}

				foreach (ConceptCard card in ConceptCards)
				{
					yield return card;
				}

				foreach (ConceptCard card in CommonCatalogCards)
				{
					yield return card;
				}

				foreach (ConceptCard card in PrivateLabelCards)
				{
					yield return card;
				}
			}
		}

		/// <summary>
		/// 判断当前概念地图是否已包含给定的思维
		/// </summary>
		/// <param name="thoughtIds">给定思维的 ID</param>
		public bool ContainsThought(params Guid[] thoughtIds)
		{
			// Checks the central thought first, then the concept, common catalog, common-other and
			// private label lists, and returns on the first card whose Id is among the given IDs.
			// Private field cards are not searched, and an empty argument list returns false.
			foreach (Guid id in thoughtIds)
			{
				if (CurrentThought != null && CurrentThought.Id == id)
				{
					return true;
				}
			}

			foreach (ConceptCard card in ConceptCards)
			{
				foreach (Guid id in thoughtIds)
				{
					if (card.Id == id)
					{
						return true;
					}
				}
			}

			foreach (ConceptCard card in CommonCatalogCards)
			{
				foreach (Guid id in thoughtIds)
				{
					if (card.Id == id)
					{
						return true;
					}
				}
			}

			foreach (ConceptCard card in CommonOtherCards)
			{
				foreach (Guid id in thoughtIds)
				{
					if (card.Id == id)
					{
						return true;
					}
				}
			}

			foreach (ConceptCard card in PrivateLabelCards)
			{
				foreach (Guid id in thoughtIds)
				{
					if (card.Id == id)
					{
						return true;
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// 概念地图是否已包含给定的概念链接
		/// </summary>
		/// <param name="linkIds">给定概念链接的 ID 列表</param>
		public bool ContainsLink(params Guid[] linkIds)
		{
			// Returns true as soon as any link's Id is among the given IDs; with no IDs or no
			// links it returns false.
			foreach (ConceptLink link in Links)
			{
				foreach (Guid id in linkIds)
				{
					if (link.Id == id)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 删除与中心思维之间没有链接的卡片
		/// </summary>
		/// <param name="cards">卡片集合</param>
		/// <param name="centralThoughtId">中心思维的 ID</param>
		private void RemoveUnlinkedCards(List<ConceptCard> cards, Guid centralThoughtId)
		{
			HashSet<Guid> idsToRemove = new HashSet<Guid>();
			foreach (ConceptCard card in cards)
			{
				// The && operators bind tighter than ||, so a card is kept only when some link
				// joins it and the central thought directly, in either direction.
				bool isUnlinked = !Links.Any(link => link.ThoughtIdA == card.Id
				                                      && link.ThoughtIdB == centralThoughtId
				                                      || link.ThoughtIdB == card.Id
				                                      && link.ThoughtIdA == centralThoughtId);
				if (isUnlinked)
				{
					idsToRemove.Add(card.Id);
				}
			}
			// IDs are gathered first and removed afterwards, because a List cannot be changed
			// while foreach is walking it.
			cards.RemoveAll(removedCard => idsToRemove.Contains(removedCard.Id));
		}
		
		/// <summary>
		/// 删除没有任何链接的卡片
		/// </summary>
		/// <param name="cards">卡片集合</param>
		private void RemoveUnlinkedCards(List<ConceptCard> cards)
		{
			HashSet<Guid> idsToRemove = new HashSet<Guid>();
			foreach (ConceptCard card in cards)
			{
				// Here any link that touches the card, at either end, is enough to keep it.
				bool isUnlinked = !Links.Any(link => link.ThoughtIdA == card.Id 
				                                      || link.ThoughtIdB == card.Id);
				if (isUnlinked)
				{
					idsToRemove.Add(card.Id);
				}
			}
			cards.RemoveAll(removedCard => idsToRemove.Contains(removedCard.Id));
		}
		
		/// <summary>
		/// 删除概念链接当中的失效关系
		/// </summary>
		private void RemoveInvalidLinks()
		{
			// Builds the set of every card ID still in the map, which is Cards plus the central
			// thought plus the common-other cards, and then drops each link with an end outside
			// that set.
			HashSet<Guid> cardIds = new HashSet<Guid>(
				Cards.Select(card => card.Id));
			// This reads CurrentThought.Id directly, so the method needs the central thought to be
			// set.
			cardIds.Add(CurrentThought.Id);
			foreach (Guid otherId in CommonOtherCards.Select(card => card.Id))
			{
				cardIds.Add(otherId);
			}
			
			HashSet<Guid> invalidLinkIds = new HashSet<Guid>();
			
			foreach (ConceptLink link in Links)
			{
				if (!cardIds.Contains(link.ThoughtIdA)
				    || !cardIds.Contains(link.ThoughtIdB))
				{
					invalidLinkIds.Add(link.Id);
				}
			}
			
			Links.RemoveAll(link => invalidLinkIds.Contains(link.Id));
		}
		
		/// <summary>
		/// 根据 ID 查找概念卡片
		/// </summary>
		/// <param name="cardId">概念卡片的 ID</param>
		private ConceptCard FindCard(Guid cardId)
		{
			// Returns the first card in AllCards order with the given Id, or null when none
			// matches. A link to a card outside AllCards is therefore never judged by LoadLinks.
			foreach (ConceptCard card in AllCards)
			{
				if (card.Id == cardId)
				{
					return card;
				}
			}
			return null;
		}
		
		/// <summary>
		/// 整理与当前地图相关的概念链接
		/// </summary>
		/// <param name="excludedIds">跳过源卡片在给定 ID 内的链接</param>
		/// <param name="layout">当前的<see cref="ILayout"/>对象</param>
		/// <param name="convertTitles">是否转换卡片标题</param>
		public void LoadLinks(HashSet<Guid> excludedIds, ILayout layout, bool convertTitles)
		{
			HashSet<Guid> linkIdsToRemove = new HashSet<Guid>();
			foreach (ConceptLink link in Links)
			{
				// Only hierarchical relations are checked; links of any other relation are kept as
				// they are.
				if (ConceptLink.IsHierarchical(link.Relation))
				{
					Guid sourceId = link.ThoughtIdA;
					Guid targetId = link.ThoughtIdB;
					// For reversed relations the parent is ThoughtIdB. Swapping here makes
					// sourceId always the upper end of the hierarchy.
					if (ConceptLink.IsReversed(link.Relation))
					{
						sourceId = link.ThoughtIdB;
						targetId = link.ThoughtIdA;
					}
					// A null excludedIds means no source is skipped. Links whose source is already
					// loaded are kept without checking depth.
					if (excludedIds == null || !excludedIds.Contains(sourceId))
					{
						ConceptCard sourceCard = FindCard(sourceId);
						ConceptCard targetCard = FindCard(targetId);
						// When either end is not in the map, the link is left for
						// RemoveInvalidLinks to handle.
						if (sourceCard != null && targetCard != null)
						{
							int sourceDepth = layout.GetDepth(sourceCard.Id);
							int targetDepth = layout.GetDepth(targetCard.Id);
							// A hierarchical link must go to a strictly deeper card. For example,
							// source depth 1 with target depth 2 is kept, while depths 2 and 2, or
							// 2 and 1, mark the link for removal.
							if (sourceDepth >= targetDepth)
							{
								linkIdsToRemove.Add(link.Id);
							}
						}
					}
				}
			}

			// All pruning runs only when some link was dropped, so an unchanged map keeps its
			// cards.
			if (linkIdsToRemove.Count > 0)
			{
				Links.RemoveAll(link => linkIdsToRemove.Contains(link.Id));
				
				// The order matters. Concept cards that lost their direct link to the central
				// thought go first. Links to those cards are then cleared, so that the other three
				// lists are judged only against the links that remain.
				RemoveUnlinkedCards(ConceptCards, CurrentThought.Id);
				RemoveInvalidLinks();
				RemoveUnlinkedCards(CommonOtherCards);
				RemoveUnlinkedCards(CommonCatalogCards);
				RemoveUnlinkedCards(PrivateLabelCards);
            }
            
            if (convertTitles)
            {
                ConvertTitles(layout);
            }
		}
		
		private string GetPairKey(Guid firstId, Guid secondId)
		{
			// Orders the two Guids with CompareTo before joining them, so the key is the same
			// whichever end is passed first. For example, (B, A) and (A, B) both give the string
			// of A followed by B.
			if (firstId.CompareTo(secondId) < 0)
			{
				return firstId.ToString() + secondId.ToString();
			}
			return secondId.ToString() + firstId.ToString();
		}
		
		/// <summary>
		/// 转换卡片标题：去掉与上一层相连卡片标题重复的部分
		/// </summary>
		/// <param name="layout">当前的<see cref="ILayout"/>对象</param>
		private void ConvertTitles(ILayout layout)
		{
			//按深度分组
			Dictionary<int, List<ConceptCard>> cardsByDepth = new Dictionary<int, List<ConceptCard>>();
			// Cards are grouped by the depth the layout reports. maxDepth stays at 0 when every
			// depth is zero or negative, and then the loop below does nothing.
			int maxDepth = 0;
			foreach (ConceptCard card in AllCards)
			{
				int depth = layout.GetDepth(card.Id);
				if (depth > maxDepth)
				{
					maxDepth = depth;
				}
				
				if (!cardsByDepth.ContainsKey(depth))
				{
					cardsByDepth.Add(depth, new List<ConceptCard>());
				}
				
				cardsByDepth[depth].Add(card);
			}
			
			// Pair keys let each parent–child check below be a set lookup, whatever direction the
			// link was stored in.
			HashSet<string> linkedPairs = new HashSet<string>();
			foreach (ConceptLink link in Links)
			{
				linkedPairs.Add(GetPairKey(link.ThoughtIdA, link.ThoughtIdB));
			}
			
			// Walks from the deepest level up to depth 1. Each level is compared with the level
			// just above it, and depth 0 has no parent level. A level is skipped when either it or
			// the level above has no cards.
			for (int depth = maxDepth; depth > 0; depth--)
			{
				if (cardsByDepth.ContainsKey(depth) && cardsByDepth.ContainsKey(depth - 1))
				{
					List<ConceptCard> cards = cardsByDepth[depth];
					List<ConceptCard> parentCards = cardsByDepth[depth - 1];
					List<string> parentTitleParts = new List<string>();
					List<string> remainingParts = new List<string>();
					for (int i = 0; i < cards.Count; i++)
					{
						ConceptCard card = cards[i];
						//暂不对当前卡片判断
						if (!ReferenceEquals(card, CurrentThought))
						{
							string title = card.Title;
							// Only titles that contain this marker, compared case-insensitively,
							// are candidates for shortening.
							if (title.IndexOf(Decode("·", "VËK."), StringComparison.OrdinalIgnoreCase) != -1)
							{
								parentTitleParts.Clear();
								// Collects the split title parts of every card one level up that
								// has a direct link to this card.
								for (int j = 0; j < parentCards.Count; j++)
								{
									ConceptCard parentCard = parentCards[j];
									if (linkedPairs.Contains(GetPairKey(parentCard.Id, card.Id)))
									{
										string parentTitle = parentCard.Title;
										List<string> parts = SplitTitle(parentTitle);
										parentTitleParts.AddRange(parts);
									}
								}
								
								// With no linked parent the title is left as is.
								if (parentTitleParts.Count != 0)
								{
									List<string> titleParts = SplitTitle(title);
									remainingParts.Clear();
									foreach (string part in titleParts)
									{
										string remainder;
										// A part is dropped when a parent part equals either the
										// part or the form WordInflector.Singularize returns for
										// it. For example, parent parts A and B against child
										// parts B and C leave only C.
										string singular = WordInflector.Singularize(part, out remainder);
										if (!parentTitleParts.Any(parentPart => parentPart == part || parentPart == singular))
										{
											remainingParts.Add(part);
										}
									}
									// If every part matched a parent part, the title is not
									// changed, which avoids ever writing an empty title.
									if (remainingParts.Count > 0)
									{
										// The remaining parts are joined, passed through
										// TitleFormatter.Format, and handed to the layout, which
										// is what receives the new title.
										title = WelreLio.___x_xxx_x__x_x_____xxx.TitleFormatter.Format(string.Join(Decode("ª\u00AD", "§zûh¼r"), remainingParts));
										layout.UpdateCardTitle(card, title);
									}
								}
							}
						}
					}
				}
			}
        }

        /// <summary>
        /// 将概念标题，转换成列表。
        /// </summary>
        /// <param name="title">概念标题</param>
        /// <returns>概念标题，转换成的列表</returns>
        private List<string> SplitTitle(string title)
        {
            // Splits on commas and rebuilds the parts. Empty pieces and digit-to-digit boundaries
            // are joined back instead of being kept as separate parts.
            string[] arrTitle = title.Split(',');
            List<string> listTitles = new List<string>();
            // Records whether the last non-empty piece ended in a digit. The empty-piece branches
            // do not change it.
            bool isArabicNumeral = false;
            for (int i = 0; i < arrTitle.Length; i++)
            {
                string strTmp = arrTitle[i];
                // An empty piece comes from a comma at the start or end of the title, from two
                // commas in a row, or from an empty title.
                if(strTmp.Length == 0)
                {
                    if (listTitles.Count == 0)
                    {
                        if (arrTitle.Length == 1)
                        {
                            // An empty title gives a single piece, and that piece is replaced by a
                            // fixed decoded string.
                            listTitles.Add(Decode("\u001C", "wÞÉ\u0010W#ÓA\u0014"));
                        }
                        else
                        {
                            //以逗号，开始
                            listTitles.Add(Decode("X", "lê*òéÀ}Ly") + arrTitle[i + 1]);
                            i++;
                        }
                    }
                    else
                    {
                        // An empty last piece means the title ended with a comma, which is put
                        // back on the previous part.
                        if (i == arrTitle.Length - 1)
                        {
                            //以逗号，结尾
                            listTitles[listTitles.Count - 1] += ",";
                        }
                        else
                        {
                            //两个相连的逗号。如a,,b
                            listTitles[listTitles.Count - 1] += Decode("\u00A0¿", ")\u0003ûd\u008CïÕÌ");
                            // The piece after the double comma is joined to the previous part and
                            // skipped by the i increment. It is not trimmed, and it does not
                            // update isArabicNumeral.
                            listTitles[listTitles.Count - 1] += arrTitle[i + 1];
                            i++;
                        }
                    }
                }
                else
                {
                    // Digits are tested on the untrimmed piece, so "a1, 2" is not merged, because
                    // its second piece starts with a space.
                    char chrTitleTail = strTmp[strTmp.Length - 1];
                    char chrTitleHead = strTmp[0];
                    bool isArabicNumeral_current = chrTitleTail >= '0' && chrTitleTail <= '9';
                    // This rejoins numbers that the split broke apart. For "1,000,x", "1" is
                    // added, "000" starts with a digit after a digit-ending piece and becomes
                    // "1,000", and "x" is added, giving ["1,000", "x"].
                    if (chrTitleHead >= '0' && chrTitleHead <= '9' && isArabicNumeral)
                    {
                        //a,1,b  = a,1 + b
                        //  ↑
                        listTitles[listTitles.Count - 1] += "," + strTmp.Trim();
                    }
                    else
                    {
                        listTitles.Add(strTmp.Trim());
                    }
                    // The next piece is judged against this piece's last character.
                    isArabicNumeral = isArabicNumeral_current;
                }
            }

            // Parts added in the non-empty branch are trimmed, so comparisons with parent parts
            // ignore surrounding spaces.
            return listTitles;
        }
        
		/// <summary>
		/// 刷新当前打开的概念地图
		/// </summary>
		/// <param name="loadedIds">展示依赖，已加载的概念卡片的 ID</param>
		/// <param name="layout">当前的<see cref="ILayout"/>对象</param>
		/// <param name="depth">当前的卡片深度</param>
		/// <param name="convertTitles">是否转换卡片标题</param>
		public void Refresh(HashSet<Guid> loadedIds, ILayout layout, 
		                                 int depth, bool convertTitles)
		{
			// Without a central thought nothing is changed. This also protects LoadLinks, which
			// reads CurrentThought.Id when pruning.
			if (CurrentThought == null)
			{
				return;
			}

			//存放中心思维的深度
			layout.SetCurrentThoughtDepth(CurrentThought.Id, depth);
			// Only cards in Cards get depth + 1. Common-other and private field cards get no depth
			// from this call.
			foreach (ConceptCard card in Cards)
			{
				layout.SetCardDepth(card.Id, depth + 1);
			}

			// Depths must be stored before this call, because LoadLinks compares the layout depths
			// of each link's ends.
			LoadLinks(loadedIds, layout, convertTitles);
		}
        
        /// <summary>
        /// 刷新当前概念地图的中心思维
        /// </summary>
        /// <param name="currentThought">修改过的中心思维概念卡片</param>
        public void RefreshCurrentThought(ConceptCard currentThought)
        {
            // Replaces only the central thought reference; the card lists and links are not
            // checked against it.
            CurrentThought = currentThought;
        }
		
		/// <summary>
		/// 查找符合条件的概念的 ID
		/// </summary>
		/// <param name="match">特定的条件</param>
		public Guid FindCardId(Predicate<Guid> match)
		{
			// Searches the concept, common catalog and private label lists in that order and
			// returns the first Id the predicate accepts.
			foreach (ConceptCard card in ConceptCards)
			{
				if (match(card.Id))
				{
					return card.Id;
				}
			}
			foreach (ConceptCard card in CommonCatalogCards)
			{
				if (match(card.Id))
				{
					return card.Id;
				}
			}
			foreach (ConceptCard card in PrivateLabelCards)
			{
				if (match(card.Id))
				{
					return card.Id;
				}
			}
			// Guid.Empty is returned when no card matches, so callers cannot tell that case apart
			// from a real card whose Id is empty.
			return default(Guid);
		}

		/// <summary>
		/// 获取第一张概念卡片的 ID
		/// </summary>
		public Guid GetConceptCardId()
		{
			// Returns the first card's Id, or Guid.Empty when the list is empty. The two methods
			// below work the same way on their own lists.
			foreach (ConceptCard card in ConceptCards)
			{
				return card.Id;
			}
			return default(Guid);
		}

		/// <summary>
		/// 获取概念公共三级类目卡片的 ID
		/// </summary>
		public Guid GetCommonCatalogCardId()
		{
			foreach (ConceptCard card in CommonCatalogCards)
			{
				return card.Id;
			}
			return default(Guid);
		}

		/// <summary>
		/// 获取概念私有标签的 ID
		/// </summary>
		public Guid GetPrivateLabelId()
		{
			foreach (ConceptCard card in PrivateLabelCards)
			{
				return card.Id;
			}
			return default(Guid);
		}

		/// <summary>
		/// 添加概念私有字段
		/// </summary>
		/// <param name="privateFieldCard">概念私有字段对应的概念卡片</param>
		public void AddPrivateField(ConceptCard privateFieldCard)
		{
			// After the new card is added, the list is sorted by Name through the stable OrderBy.
			PrivateFieldCards.Add(privateFieldCard);
			var orderedFields = PrivateFieldCards.OrderBy(field => field.Name);
            // A new list replaces the old one, so a reference taken earlier from PrivateFieldCards
            // will not see this addition.
            PrivateFieldCards = orderedFields.ToList();
		}
		
		/// <summary>
		/// 向当前地图中增加一个卡片
		/// </summary>
		/// <param name="card">被增加的卡片</param>
		/// <param name="category">概念卡片的类别</param>
		public void AddCard(ConceptCard card, CardCategory category)
		{
			// Each category goes to its own list. An enum value outside the four named members
			// matches no case, and the card is not stored.
			switch (category)
			{
				case CardCategory.CommonCatalog:
					{
						CommonCatalogCards.Add(card);
						break;
					}
				case CardCategory.PrivateLabel:
					{
						PrivateLabelCards.Add(card);
						break;
					}
				case CardCategory.Concept:
					{
						ConceptCards.Add(card);
						break;
					}
                case CardCategory.CommonOther:
                    {
                        //公共其他
                        CommonOtherCards.Add(card);
                        break;
                    }
			}
		}

        /// <summary>
        /// 解码
        /// </summary>
        /// <param name="input">需要解码的字符串</param>
        /// <param name="key">解码用的键</param>
        private static string Decode(string input, string key)
		{
			// The seed is the sum of the first four characters of key, cut to 16 bits.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] output = input.ToCharArray();
			for (int i = 0; i < output.Length; i++)
			{
				// Each character is XORed with (seed + 7 × index) mod 255. For example, with seed
				// 300 the mask at index 2 is (300 + 14) % 255 = 59. Applying the same key twice
				// gives back the input.
				output[i] = (char)(output[i] ^ ((seed + i * 7) % 0xff));
			}
			return new string(output);
		}

		/// <summary>
		/// 判断是否等于给定的概念地图
		/// </summary>
		/// <param name="other">概念地图</param>
		public bool IsEqual(ConceptMap other)
		{
			// Only groups are compared: the counts must match, and each group must have a
			// counterpart with the same GroupId and equal sync and modification timestamps. Cards
			// and links are not compared.
			if (Groups.Count != other.Groups.Count)
			{
				return false;
			}
			Dictionary<Guid, ConceptGroup> otherGroups = new Dictionary<Guid, ConceptGroup>();
			foreach (ConceptGroup group in other.Groups)
			{
				// If other has two groups with the same GroupId, the later one replaces the
				// earlier in this lookup.
				otherGroups[group.GroupId] = group;
			}
			foreach (ConceptGroup group in Groups)
			{
				if (!otherGroups.ContainsKey(group.GroupId))
				{
					return false;
				}
				ConceptGroup otherGroup = otherGroups[group.GroupId];
				// A group that is present in both maps counts as changed as soon as either
				// timestamp differs.
				if (!group.Entity.SyncUpdateDateTime.Equals(otherGroup.Entity.SyncUpdateDateTime))
				{
					return false;
				}
				if (!group.Entity.ModificationDateTime.Equals(otherGroup.Entity.ModificationDateTime))
				{
					return false;
				}
			}
			return true;
		}
		
		public override string ToString()
		{
			// Fills the decoded template with the central thought, the count of each list, whether
			// a custom central thought is set, and the link and group counts, using 0 for any list
			// that is null.
			return string.Format(Decode("6 \u0013íü÷ÿêâÞÒÊ©òï\u0097¾\u0090\u0082\u0084\u009CU``czL_\u000FBp:bu\u000C\u0002\u0018\u0014\u0016\u000Bõ°ïªß\u0085\u0090ôÖ¬\u00A0·¨\u0084\u0086Ò\u008DÏx 3IHJC_S#8o\"S\u001ABU6öçáë¢Ý\u0099É\u0097â\u009D±°\u00ADØ\u0097Æ\u0087.)XvmqUC_|3y+qD'\u001B\u0017ëô³î«Þ\u0086\u0091ùË²¬·³\u008F\u008C\u009E\u0083\u008D;v,f\u007F", ""),
				               CurrentThought == null ? null : CurrentThought,
				               ConceptCards == null ? 0 : ConceptCards.Count,
				               CommonCatalogCards == null ? 0 : CommonCatalogCards.Count,
                               CommonOtherCards == null ? 0 : CommonOtherCards.Count,
                               PrivateLabelCards == null ? 0 : PrivateLabelCards.Count,
				               PrivateFieldCards == null ? 0 : PrivateFieldCards.Count,
				               CustomCentralThought != null,
				               Links == null ? 0 : Links.Count,
				               Groups == null ? 0 : Groups.Count);
		}
	}
}
