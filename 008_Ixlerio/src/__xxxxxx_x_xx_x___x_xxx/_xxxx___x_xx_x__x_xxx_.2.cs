/*
 * Lays out and paints a run of entries, starting from an index derived from the top of a paint
 * rectangle, and reports how far it got. Each entry's item lists are stacked from a common top,
 * their blocks are painted left to right, and runs of equal Guid or equal section type and
 * location are closed off as they change. Selected entries also get column divider rectangles and
 * per-cell markers. All of this runs under a lock on a shared object. The private helper searches
 * a page range for the page whose width list matches a column count.
 */
namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SkiaSharp;
	using DiffPlex.Model;

	using Ixlerio.__xxxxx_x___x____x_xxxxx;
	using Ixlerio.__xxxxxx_xx___x_x_x_xx___;
	using Ixlerio.__xxxxx__x_xxx_xxxx_____;
	using Ixlerio._xxx__x_x__x_xxxx_xxxx;
	using Ixlerio.__x__x_x_____x_xxxx___;
	using Ixlerio.__x_x_x_xxx__xxxx__x__;
	using static Ixlerio.__x_x___x_xx_______x_xx_;

	using WelreLio.SysEnsure;
	using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

	public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable
	{
		/// <summary>
		/// Returns the y reached after the last painted entry, or paint_rect.Top when the guard
		/// flag is false, and reports the first index, last index and whether the next entry would
		/// fit. The final clamp treats a stop_index of -1 as no limit. The method may call itself
		/// once with a tighter stop_index and return that call's results instead.
		/// </summary>
		private float _xxxx_xx__x_xxx_____xxx(SKRect paint_rect, bool fit_to_rect,
			bool check_columns, bool report_location, out int first_index, out int last_index,
			out bool? next_fits, int stop_index)
		{
			// The whole layout, including any recursive call, runs inside this lock, so the shared
			// state it reads stays fixed while indices and heights are computed.
			lock (_xx_xx_x_x_x_xxxx_xx_x_.__xx_x_xxx____xxxx___xx)
			{
				// When the flag is false, nothing is painted: both indices are 0, next_fits is
				// true and the y returned is the rectangle's top.
				if (!__x_x__xx_x_xx___xx__xx)
				{
					first_index = 0;
					last_index = 0;
					next_fits = true;

					return paint_rect.Top;
				}

				// In fit-to-rect mode no vertical offset is used. Otherwise the offset is
				// subtracted from the lookup position and from plot_height.
				float vis_offset_y = fit_to_rect ? 0 : _xx_x__x___x_xx_xx_xx._______x_x_xx___xxx_xxx_;

				// Example: with Top 100, offset 20 and a returned plot_height of 15, vis_top
				// becomes 100 + (15 - 20) = 95. The entry can then start just above the rectangle.
				first_index = __x__x_x_____x_xxxx___.___x_x__xx_x_x_x__xxx__x(paint_rect.Top - __x___xx_xx_x_xxx_x_x_ - vis_offset_y,
					out float plot_height, true);
				int m = first_index;

				plot_height -= vis_offset_y;
				float vis_top = paint_rect.Top + plot_height;

				___x_xxx_x__xx_____xx___._x_xx__xx___x_x__x_x_x_();
				___x___x_x__x_x__xx_x__x._xx__x__xx___xxx_xx_xxxx();
				// cur_objguid, cur_guid_loc and section_top describe the run of sections that is
				// currently open. It is closed and emitted when a section with a different type or
				// location appears, and again after the loop.
				_x_xxxxx__x_x__x_xx_x__x cur_objguid = _x_xxxxx__x_x__x_xx_x__x.Normal;
				int cur_guid_loc = 0;
				float section_top = vis_top;
				// prev_id and guid_ltop track the open span of consecutive entries that share a
				// Guid. That span is emitted when the Guid changes and at the end of the page.
				Guid prev_id = _xx_xx_x_x_x_xxxx_xx_x_._x__xx_x__x_xx_x_xx___xx(first_index);
				float guid_ltop = paint_rect.Top;
				float guid_lbottom = fit_to_rect ? -_x____xx___x__xx__x_ : (vis_offset_y);
				// prev_paint_y is the lower limit for layout. Example: with Bottom 500 and an
				// offset of 20, it is 520 outside fit mode. In fit mode it is Bottom minus
				// _x____xx___x__xx__x_.
				float prev_paint_y = paint_rect.Bottom + guid_lbottom;

				// prev_dynamic_y is set when an item overflows in fit mode, and it ends the entry
				// loop after the current entry. prev_pcv_type and prev_hit_page_idx hold the type
				// of the last painted item and the last entry whose type failed the
				// _x__x___xx_xxx_x____xx_ test.
				bool prev_dynamic_y = false;
				_x_xxxxx__x_x__x_xx_x__x prev_pcv_type = _x_xxxxx__x_x__x_xx_x__x.Unknown;
				int prev_hit_page_idx = -1;


				_xx__xxx____xx___xxx__._x_x___x_xx_x_x___x_x();
				_xx__xxx____xx___xxx__._x_x__xxx_xx_x_______x_(paint_rect);
				_xx__xxx____xx___xxx__._x____xxx_xxx__x__xx___(paint_rect);

				// When set, do_continue breaks out of the section loop and the entry loop at once.
				bool do_continue = false;
				float page_bottom;

				// The loop stops on reaching the limit, on running out of entries, at stop_index,
				// on an overflow or on do_continue. Each entry's bottom becomes the next entry's
				// top.
				for (; vis_top < prev_paint_y && m < _xx_xx_x_x_x_xxxx_xx_x_._xx___xx___xx_xx_x___xx &&
					m != stop_index && !prev_dynamic_y && !do_continue; vis_top = page_bottom, m++)
				{
					_xx__xxx____xx___xxx__.__xx_xx_x__xxxxx__xx_x_(m);

					int hit_col_indx = -1;
					// Column widths are added to vis_top and compared with the limit, so hits
					// counts the leading columns that fit. Example: five columns of 100 from
					// vis_top 100 against a limit of 560 give totals 200 to 500 fitting, then 600
					// failing, so hits is 4. With at least four columns, index 4 becomes
					// hit_col_indx. A single fitting column, or all but one of fewer than four,
					// stops the loop before this entry is painted. When hits is 0, painting goes
					// ahead.
					if (check_columns)
					{
						___xxxx_xxxxx___x__xxx_ m_pcv = __x__x_x_____x_xxxx___._____x_x__x___x_x___x___(m);
						int max_c = m_pcv._xxx__x_xx_x__x__xx_x;
						if (max_c > 1)
						{
							float total_width = vis_top;
							int hits = 0;
							for (int w = 0; w < max_c; w++)
							{
								total_width += m_pcv._xxx____x__x_xxx__x(w);
								if (total_width > prev_paint_y)
								{
									break;
								}
								hits = w + 1;
							}
							if (hits < max_c)
							{
								if (hits == 1)
								{
									break;
								}
								else if (hits == max_c - 1)
								{
									if (max_c < 4)
									{
										break;
									}
									hit_col_indx = max_c - 1;
								}
							}
						}
					}

					// The nested sequences are copied into lists so the code below can index them
					// and take counts.
					List<_x_xxxxx___xxx__x_xxx__x<___xxx__xxx__x__x_xx__x_>> pagecvs = __x__x_x_____x_xxxx___._x___x_x_____x_x__xx_(m, false);

					List<List<___xxx__xxx__x__x_xx__x_>> multipgcols = new List<List<___xxx__xxx__x__x_xx__x_>>();

					foreach (var outer in pagecvs)
					{
						List<___xxx__xxx__x__x_xx__x_> iords = new List<___xxx__xxx__x__x_xx__x_>();
						foreach (var inner in outer)
						{
							iords.Add(inner);
						}
						multipgcols.Add(iords);
					}

					// page_bottom starts at the entry's top and grows to the lowest bottom among
					// its sections.
					page_bottom = vis_top;
					if (_xxxx_xx__x__xx_xx___)
					{
						List<___xxx__xxx__x__x_xx__x_> dcollates = new List<___xxx__xxx__x__x_xx__x_>();
						foreach (var outer in multipgcols)
						{
							foreach (var inner in outer)
							{
								dcollates.Add(inner);
							}
						}
						__xxxx_x_x__xx_xx______x(dcollates, m);
					}
					Guid curr_id = _xx_xx_x_x_x_xxxx_xx_x_._x__xx_x__x_xx_x_xx___xx(m);

#region dynamic
					// A Guid change closes the previous span at this entry's top. Entries with no
					// sections never open or close a span.
					if (curr_id != prev_id && multipgcols.Count > 0)
					{
						_____xx_xxx______x_x__xx(prev_id, guid_ltop, vis_top);
						prev_id = curr_id;
						guid_ltop = vis_top;
					}
#endregion
					bool breakdo = false;

					// Every section starts at vis_top, so sections sit side by side vertically and
					// the tallest one sets page_bottom.
					for (int col_idx = 0; col_idx < multipgcols.Count; col_idx++)
					{
						List<___xxx__xxx__x__x_xx__x_> pcv_range_section = multipgcols[col_idx];

						float paint_here_y = vis_top;
						// On the entry that matches the stored position, only items whose range
						// covers that position receive the two calls, and only when their guards
						// hold.
						if (__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____.__xx__xxx___x__x_x_____ == m)
						{
							if (_x_xxxxxxx____x_x__x___x && _____xx___x__x___xx_xx__ != null)
							{
								foreach (___xxx__xxx__x__x_xx__x_ big_pcv in pcv_range_section)
								{
									if (big_pcv.___x_x___x__xx_xx_xx <= __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ &&
										big_pcv._xx_x_x_xxxx_____x_xx_x_ >= __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____)
									{
										big_pcv._xx_x_x_xxxxxx_x__x__x(_____xx___x__x___xx_xx__, __xxx__xxxxxx_xx__xxxx_);
									}
								}
							}
							if (___x_x_xx_xx_x__xxxx != null)
							{
								if (_xx_xx_x_x_x_xxxx_xx_x_._x_x_x___xx___xxx_xxxx__(m))
								{
									foreach (___xxx__xxx__x__x_xx__x_ big_pcv in pcv_range_section)
									{
										if (big_pcv.___x_x___x__xx_xx_xx <= __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ &&
											big_pcv._xx_x_x_xxxx_____x_xx_x_ >= __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____)
										{
											big_pcv._x_x__x_xxxx_xxx_x___x(___x_x_xx_xx_x__xxxx, __xxx__xxxxxx_xx__xxxx_, true);
										}
									}
								}
							}
						}

						// The first item decides the section's type and location, so every section
						// must hold at least one item.
						_x_xxxxx__x_x__x_xx_x__x section_type = pcv_range_section[0]._xx______xxx_x_xx__x__x_;
						int section_loc = pcv_range_section[0]._xx___x_xx______x__x___;

						if (section_type != cur_objguid || cur_guid_loc != section_loc)
						{
							______xx_xx_xxx_xx_xxxx(cur_objguid, cur_guid_loc, section_top, paint_here_y);
							cur_objguid = section_type;
							cur_guid_loc = section_loc;
							section_top = paint_here_y;
						}


						for (int k = 0; k < pcv_range_section.Count; k++)
						{
							// hit_col_indx is compared with the item index k. Reaching it stops
							// this section and sets breakdo, which is later passed to the divider
							// drawing.
							if (k == hit_col_indx)
							{
								breakdo = true;
								break;
							}

							___xxx__xxx__x__x_xx__x_ iord = pcv_range_section[k];

							if (fit_to_rect)
							{
								// In fit mode each item is sized to the rectangle's height before
								// it is measured.
								iord.__xxxxx_x_xxx__xx_xxxxxx = (int)paint_rect.Height;
							}

							float measured_height = iord._x_x_x_x__x__x____x__x_(_xx_xx_x_x_x_xxxx_xx_x_);
							paint_here_y += measured_height;

							bool vv = false;

							if (fit_to_rect)
							{
								// An item that would pass the limit is taken back out of
								// paint_here_y and ends layout after this entry.
								if (paint_here_y > prev_paint_y)
								{
									paint_here_y -= measured_height;
									prev_dynamic_y = true;
									break;
								}

								// An item that begins above the rectangle's top is measured but
								// not painted. A flagged item also shifts vis_top by its height
								// and sets do_continue, which ends all layout after this section.
								if (paint_here_y - measured_height < paint_rect.Top)
								{
									vv = true;
								}
								else if (iord.____xxxx__xxx_x_xx_xxxx_)
								{
									do_continue = true;

									vv = true;

									vis_top += measured_height;
								}
							}

							if (!vv)
							{
								// Flagged items leave the recorded type alone. When the recorded
								// type fails the test, the entry's index is remembered for the
								// recursive repaint below.
								if (!iord._xxx__xx_x__xxxx_x_xxxxx)
								{
									prev_pcv_type = iord._xx______xxx_x_xx__x__x_;
									if (!_x__x___xx_xxx_x____xx_(iord._xx______xxx_x_xx__x__x_))
									{
										prev_hit_page_idx = m;
									}
								}


								// Blocks run left to right. The x margin grows by each returned
								// width, and each result is passed into the next call as promote.
								// Every block shares one y, found from the item's bottom minus its
								// field plus a page offset.
								float curr_hit_x_margin = _x_x___x__x__x_x_x__xxx._x_x_x___x__x_x_x______x(iord, true);
								float curr_hit_file_page_x = iord._xx_xxx_xxx_x_x___xxx_x(_x_xxx_xxxxxxxx_x_xx_x._x__x_x_xx__xxxxxx_____x);
								_x__xxx__xxxxxx__x_xx.__x_x___x_xx_______x_xx_ promote = null;
								foreach (__xx_xxxxxx__x_________x block_xxxx in iord._x_x_x_x_x____xx__xx_().ToList())
								{
									float xdrawY = paint_here_y - iord.____xxxx_x__xxx_________ + curr_hit_file_page_x;

									_x__xxx__xxxxxx__x_xx.__x_x___x_xx_______x_xx_ info = ___x_xxx_x__xx_____xx___._x_x_xx_x_x_x__xx_xxxx(block_xxxx,
										curr_hit_x_margin, xdrawY, iord, promote);
									_xx__xxx____xx___xxx__._x_xx__x_x__xxx_x_x____x(block_xxxx, info._xx___x_xxx___xxx__x_xxx,
										__x__xxxxx_xxxxxx_xxx___);

									curr_hit_x_margin += info.__xx_x_x__xx__xx__xx__xx;
									promote = info;
								}

								bool was_multi_block = _x_xxx_xxxxxxxx_x_xx_x._x__x__x_x_xx__x__x__x_x(iord.___x_x___x__xx_xx_xx.__xx__xxx___x__x_x_____);

								// For flagged items, a rectangle is drawn when the item has
								// multiple blocks or when both the field and the call for its
								// position hold.
								if (iord._xxxx_xx__x___x_xxxx_x)
								{
									if (was_multi_block ||
										(_xx_x_x_x_xxxxxxx___x__x &&
										_xx_xx_x_x_x_xxxx_xx_x_._x_x_xx_x__xx___xx_x_x(
										iord.___x_x___x__xx_xx_xx.__xx__xxx___x__x_x_____
										)
									))
									{
										var draw_rect = ___x___xx__xx__xx__x__(iord.___x_x___x__xx_xx_xx.__xx__xxx___x__x_x_____);
										_xx__xxx____xx___xxx__._x_xxxx_xxx____xx___x__(iord.___x_x___x__xx_xx_xx.__xx__xxx___x__x_x_____,
											draw_rect, was_multi_block);
									}
								}
							}
						}

						if (do_continue)
						{
							break;
						}
						// page_bottom is the maximum over sections, not their sum, because each
						// section starts from vis_top.
						page_bottom = Math.Max(paint_here_y, page_bottom);
					}

					if (do_continue)
					{
						break;
					}

					// Only entries that pass this check and have sections get dividers. Rectangles
					// are drawn for inner columns only, not for the first or the last, and divideX
					// advances for every column.
					if (_xx_xx_x_x_x_xxxx_xx_x_._____xx____x______x__x_x(m) && multipgcols.Count > 0)
					{
						_x_x_x_____xx_x_x_x__x m_pcv = __x__x_x_____x_xxxx___.___x__xx____xxxxxxxx_x_(m);
						if (m_pcv != null)
						{

							__x____xxx_x_x_xx___xxx tobler = m_pcv.____xxxx___x_x___xxx____();


							float divStart_x = _x_x___x__x__x_x_x__xxx._x_x_x___x__x_x_x______x(multipgcols[0][0], false) - ___xxx__xxx__x__xxxx_x;
							float divideX = divStart_x;
							for (int g = 0; g < multipgcols.Count; g++)
							{
								float width = m_pcv.____x__x___xxx_xx__x_xxx(g);
								if (g != 0 && g != multipgcols.Count - 1)
								{
									SKRect div = new SKRect(divideX, vis_top, divideX + width, page_bottom);

									SKColor? colo = tobler._xx____xx_x_xxx_xxxx_x;
									SKColor? colo2 = tobler._x_x_xxx________x_xx_x_;

									// Later checks override earlier ones. The alternate color
									// applies when the offset from the start index is even (for
									// example start 10 and m 12), then the column 1 colors apply,
									// then the colors for the start entry.
									if ((m - m_pcv._x_x___x_xxxxxx_xx_x_x__) % 2 == 0 && tobler.___xx_xxx_____x____xx.HasValue)
									{
										colo = tobler.___xx_xxx_____x____xx;
									}

									if (g == 1 && tobler.__x__xxx___xx_x__xx____.HasValue)
									{
										colo = tobler.__x__xxx___xx_x__xx____;
									}

									if (g == 1 && tobler.__x_x_x__xxxx__x___x_.HasValue)
									{
										colo2 = tobler.__x_x_x__xxxx__x___x_;
									}


									if (m == m_pcv._x_x___x_xxxxxx_xx_x_x__ && tobler.__x__x________x___xxx_x.HasValue)
									{
										colo = tobler.__x__x________x___xxx_x;
									}

									if (m == m_pcv._x_x___x_xxxxxx_xx_x_x__ && tobler.__x_xx_xx__xx____x__x__x.HasValue)
									{
										colo2 = tobler.__x_xx_xx__xx____x__x__x;
									}

									___x___x_x__x_x__xx_x__x._x___x__x__xx__x__xxx___(div, m_pcv._xx__x_x_x__xx_x_x_xx___(m),
										g, _xx_xx_x_x_x_xxxx_xx_x_._xxx_x_x___xx_____xxx_x(m, true),
										prev_dynamic_y || breakdo,
										colo, colo2
										);
								}
								divideX += width;
							}

							// Per-cell markers are drawn for each column d. The cell holds d, the
							// entry's offset from the start and the start index itself. line_width
							// 5 gives vertical offsets of 10.
							if (!_______x_xx_xxxx__x___x_.______xxx__xxxxxx__x_x_x && _x_xxx_xxxxxxxx_x_xx_x._x__x____xx_xxx_xxx__xx_(m_pcv._x_x___x_xxxxxx_xx_x_x__) )
							{
								divideX = divStart_x;
								List<int> widths = _xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(m), false).ToList();
								for (int d = 0; d < m_pcv._x_________xxx_xxxxx_xxx; d++)
								{
									float width = m_pcv.____x__x___xxx_xx__x_xxx(d);

									_x___x__x_x_xx_x__xxxx cell = new _x___x__x_x_xx_x__xxxx(d, m - m_pcv._x_x___x_xxxxxx_xx_x_x__, m_pcv._x_x___x_xxxxxx_xx_x_x__);

									bool promote = (m == m_pcv.__x_x__xxx___x___xx_xx);
									bool last = (d == m_pcv._x_________xxx_xxxxx_xxx - 1);

									bool first_last = false;
									float line_width = 5;
									float text_draw_y_height = _xxxx_xxxxxxxxxx(m)._x__x_____x_x___xx_x_;

									__xx_x____xxxxxx_xx___x_ selector;

									// The first column of the start entry gets a marker just left
									// of divStart_x and 10 above vis_top.
									if (d == 0 && m == m_pcv._x_x___x_xxxxxx_xx_x_x__)
									{
										selector = new __xx_x____xxxxxx_xx___x_(m, 0);
										first_last =
											____x_xxx_x_x__x___xxxx_ != null && ____x_xxx_x_x__x___xxxx_._xx___xx___xx____xxx__xx == cell
											&& ____x_xxx_x_x__x___xxxx_._xxxxx_xxxx_xxx____x__ == __xx____xx__x__x____xx_.__xx_____x_xx___x_xx_xxx;

										float lcol_x_line = divStart_x - line_width / 2;
										float lcol_y_line = vis_top - (line_width * 2);

										_xx__xxx____xx___xxx__.__xx__xxxx_xx__xxx_xx_xx(lcol_x_line, lcol_y_line,
											cell, selector, true, first_last || _xx_x_xxx__xxx_xx__x_x_.__x___xxx__x_xxxxxx___x_, __xx____xx__x__x____xx_.__xx_____x_xx___x_xx_xxx);

									}

									// Middle columns get a marker at their right edge.
									if (d > 0 && d < m_pcv._x_________xxx_xxxxx_xxx - 1)
									{
										selector = new __xx_x____xxxxxx_xx___x_(m, 0);
										first_last =
											____x_xxx_x_x__x___xxxx_ != null && ____x_xxx_x_x__x___xxxx_._xx___xx___xx____xxx__xx == cell
											&& ____x_xxx_x_x__x___xxxx_._xxxxx_xxxx_xxx____x__ == __xx____xx__x__x____xx_.___x_x_xxxxxxx____xx_x__;

										_xx__xxx____xx___xxx__.__xx__xxxx_xx__xxx_xx_xx(divideX + width, vis_top,
											cell, selector, true, first_last || _xx_x_xxx__xxx_xx__x_x_.__x___xxx__x_xxxxxx___x_, __xx____xx__x__x____xx_.___x_x_xxxxxxx____xx_x__);
									}


									// && binds tighter than ||, so this branch runs for column 0,
									// or for the start entry when the column is not the last.
									if (d == 0 || m == m_pcv._x_x___x_xxxxxx_xx_x_x__ && !last)
									{

										bool print_left = d != 0;
										float lcol_x_line;
										float lcol_y_line;
										if (print_left)
										{
											lcol_x_line = divideX + width / 2;
											lcol_y_line = vis_top - (line_width * 2);

											selector = __xxxx_xx_x_xx_x____xx__(cell.__xx___xxx___xxx___xx, m, m_pcv, false);
										}
										else
										{
											lcol_x_line = divideX - line_width / 2;
											lcol_y_line = vis_top + text_draw_y_height / 2;

											// Indexing at the column index plus one requires the
											// width list to be at least that long.
											selector = new __xx_x____xxxxxx_xx___x_(m, widths[cell.__xx___xxx___xxx___xx + 1]);
										}

										if (selector != __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x)
										{
											first_last =
												____x_xxx_x_x__x___xxxx_ != null && ____x_xxx_x_x__x___xxxx_._xx___xx___xx____xxx__xx == cell
												&& ____x_xxx_x_x__x___xxxx_._xxxxx_xxxx_xxx____x__ == __xx____xx__x__x____xx_.______xx__xx_xxx__x__xx_;

											_xx__xxx____xx___xxx__.__xx__xxxx_xx__xxx_xx_xx(lcol_x_line, lcol_y_line,
													cell, selector, print_left, first_last || _xx_x_xxx__xxx_xx__x_x_.__x___xxx__x_xxxxxx___x_, __xx____xx__x__x____xx_.______xx__xx_xxx__x__xx_);
										}
									}
									else
									{
										first_last =
											____x_xxx_x_x__x___xxxx_ != null && ____x_xxx_x_x__x___xxxx_._xx___xx___xx____xxx__xx == cell
											&& ____x_xxx_x_x__x___xxxx_._xxxxx_xxxx_xxx____x__ == __xx____xx__x__x____xx_._x____xxxx_xxxx_x__x___x;

										// The last column's marker uses the second-to-last width,
										// so the list needs at least two entries.
										if (last)
										{
											float footer_icons_x = divideX + line_width * 2;
											selector = new __xx_x____xxxxxx_xx___x_(m, widths[widths.Count - 2]);
											_xx__xxx____xx___xxx__.__xx__xxxx_xx__xxx_xx_xx(footer_icons_x, vis_top, cell, selector,
												false, first_last || _xx_x_xxx__xxx_xx__x_x_.__x___xxx__x_xxxxxx___x_, __xx____xx__x__x____xx_._x____xxxx_xxxx_x__x___x);

											// When m equals the end index, a second marker is
											// drawn one offset lower. It is drawn only when the
											// call for the next index returns false, and it uses
											// that entry's widths.
											if (promote)
											{
												cell = new _x___x__x_x_xx_x__xxxx(cell.__xx___xxx___xxx___xx,
													cell.__x_xx_xx__x_xxxx_____ + 1, m_pcv._x_x___x_xxxxxx_xx_x_x__);

												first_last = ____x_xxx_x_x__x___xxxx_ != null && ____x_xxx_x_x__x___xxxx_._xx___xx___xx____xxx__xx == cell;

												float second_fow_y = vis_top + text_draw_y_height;
												int next_m = m + 1;
												if (!_xx_xx_x_x_x_xxxx_xx_x_._xxx_x_x___xx_____xxx_x(next_m, false))
												{

													widths = _xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(next_m), false).ToList();

													selector = new __xx_x____xxxxxx_xx___x_(next_m, 0);
													_xx__xxx____xx___xxx__.__xx__xxxx_xx__xxx_xx_xx(footer_icons_x, second_fow_y, cell, selector,
														false, first_last, __xx____xx__x__x____xx_._x____xxxx_xxxx_x__x___x);

													// The third marker uses the column before the
													// current one. It is drawn only when the helper
													// finds a page, and its selector uses that page's
													// last nonzero width, so Last throws when every
													// width is zero.
													cell = new _x___x__x_x_xx_x__xxxx(cell.__xx___xxx___xxx___xx - 1,
														cell.__x_xx_xx__x_xxxx_____, m_pcv._x_x___x_xxxxxx_xx_x_x__);

													first_last = ____x_xxx_x_x__x___xxxx_ != null && ____x_xxx_x_x__x___xxxx_._xx___xx___xx____xxx__xx == cell;

													second_fow_y = vis_top + text_draw_y_height + line_width * 2;
													int columns = _______x__x_x____x_x____(m_pcv);
													if (columns != -1)
													{
														int count = _xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(columns), false).ToList()
															.Last(h => h != 0);
														selector = new __xx_x____xxxxxx_xx___x_(columns, count);
														_xx__xxx____xx___xxx__.__xx__xxxx_xx__xxx_xx_xx(divideX, second_fow_y, cell, selector,
															true, first_last, __xx____xx__x__x____xx_._x____xxxx_xxxx_x__x___x);
													}

												}
											}
										}
										else if (promote)
										{
											float next_row_y = vis_top + text_draw_y_height + line_width * 2;
											selector = __xxxx_xx_x_xx_x____xx__(cell.__xx___xxx___xxx___xx, m, m_pcv, true);
											if( selector != __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x)
											{
												_xx__xxx____xx___xxx__.__xx__xxxx_xx__xxx_xx_xx(divideX, next_row_y, cell, selector,
													true, first_last || _xx_x_xxx__xxx_xx__x_x_.__x___xxx__x_xxxxxx___x_, __xx____xx__x__x____xx_._x____xxxx_xxxx_x__x___x);
											}
										}
									}

									divideX += width;
								}
							}
						}
						else
						{
							// When no divider data is returned, a message is passed on instead. It
							// joins the string result with m and carries the number 2452.
							_x____x_x_x_xxx_xxx_xx_._x____xxx__xx_xxxx_x(
								__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
								string.Concat(_xxx__x___x__xxx____x___("", "$/îg"),
								$"{m}")),
								2452);
						}
					}
				}

				//end of the page
				_____xx_xxx______x_x__xx(prev_id, guid_ltop, paint_rect.Bottom);
				// After the loop, the open Guid span is closed at the rectangle's bottom and the
				// open section run at the final y.
				______xx_xx_xxx_xx_xxxx(cur_objguid, cur_guid_loc, section_top, vis_top);

				// Example: if m stopped at 42 with 40 entries, last_index becomes 39. A stop_index
				// of 30 lowers it to 29.
				last_index = m;

				last_index = Math.Min(last_index, _xx_xx_x_x_x_xxxx_xx_x_._xx___xx___xx_xx_x___xx - 1);

				if (stop_index != -1)
				{
					last_index = Math.Min(last_index,
						stop_index - 1);
				}

				// next_fits is null when there is no row at last_index. Otherwise it tells whether
				// that row's height still fits below vis_top. Example: with vis_top 480, height 30
				// and limit 520, 510 is within 520, so it is true.
				___xxxx_xxxxx___x__xxx_ last_row = __x__x_x_____x_xxxx___._____x_x__x___x_x___x___(last_index);

				if (last_row == null)
				{
					next_fits = null;
				}
				else
				{
					float next_y_val = vis_top + last_row._x__x_____x_x___xx_x_;
					next_fits = prev_paint_y >= next_y_val;
				}

				// When reporting is on and the last painted type passes the test, the method
				// either reports with 2490 when no entry was recorded, or repaints with stop_index
				// set just past the recorded entry and returns that result.
				if (_x__x___xx_xxx_x____xx_(prev_pcv_type) && report_location)
				{
					if (prev_hit_page_idx == -1)
					{
						_x____x_x_x_xxx_xxx_xx_.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
							_xxx__x___x__xxx____x___("\u0017:\u000CN\u0004W\u000E÷éåÿÏÜ\u008FÙÏ´£³·À\u008F\u008B\u0094\u0098ay2{EDO@O&j%0:\u0014\u0008T\u0012ñ©þø¾ËÃÁ×\u00A0¤ïµ²\u008A\u009F\u0097\u0097u(`x=PC[J`7/29",
							"\u009A>\u0084öE\u0082ôÀ3F[£´")), 2490);
					}
					else
					{
						int next_page_idx = prev_hit_page_idx + 1;
						_x____x_x_x_xxx_xxx_xx_.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
							string.Concat(
							_xxx__x___x__xxx____x___("ÒûõáûËØÚÔ¦è\u00A0¤\u00AD\u008C\u008A\u009CÙimnrxV\u000BP@`\" 15\r\rQ\u0008\u001Eáè´úÖ\u0089ÜØÙ¬¯²¶Á\u0084\u0086\u0098\u0098%bfwCM]\u0016",
							"vÙ:÷\u0085\u001F"), $"{next_page_idx}")), 2494);

						return _xxxx_xx__x_xxx_____xxx(paint_rect,
							fit_to_rect, check_columns,
							report_location, out first_index, out last_index, out next_fits,
							next_page_idx);
					}
				}

				return vis_top;
			}
		}

		/// <summary>
		/// Scans pages from the start index to the end index inclusive and returns the first page
		/// whose width list, less one, equals the member count, or -1 when no page matches.
		/// </summary>
		private int _______x__x_x____x_x____(_x_x_x_____xx_x_x_x__x pcv)
		{
			for (int page = pcv._x_x___x_xxxxxx_xx_x_x__; page <= pcv.__x_x__xxx___x___xx_xx; page++)
			{
				if (_xxxxx_x___xx___xx_____x._xx_xx__xx_xx_____x_x(_xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(page), false).Count() - 1
					== pcv._x_________xxx_xxxxx_xxx)
				{
					return page;
				}
			}
			return -1;
		}
	}
}
