/*
 * Holds a calendar recurrence rule and converts it between a JSON array of rule-text lines, a
 * localized description and a stream of concrete event occurrences. Parse fills a new rule from
 * stored text, and any failure goes through SetError, which sets Frequency to None; after that,
 * ToRuleJson returns an empty string and GetOccurrences yields the event once. ImportLegacy reads
 * an eight-field semicolon format into an existing rule whose Frequency is already set.
 * GetOccurrences steps from the event's local start by Frequency and Interval, and in the weekly
 * case it may add to the shared Days set. Keys, messages, patterns and localization ids are
 * produced at run time by Decode.
 */
using System.Linq;

namespace WelreLio.Core.Model.Events
{
	public class RecurrenceRule
	{
		/// <summary>
		/// Set only when Parse reads an end date in the eight-character date-only form, so that
		/// ToRuleJson writes the end back without a time part. Assigning Until directly leaves this
		/// flag as it was.
		/// </summary>
		private bool isDateOnlyUntil = false;
		public RecurrenceFrequency Frequency {get;set;}
		public int OccurrenceCount {get;set;}
		/// <summary>
		/// Reverses a character mask. The seed is the sum of the key's first four characters,
		/// truncated to 16 bits, and character i is XORed with (seed + 7i) mod 255. The output has
		/// the same length as the text. The key needs at least four characters, or indexing throws.
		/// </summary>
		private static string Decode(string text,	string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so the mask is below 255 and only the low byte changes.
				// For example, with seed 400 the character at index 2 is XORed with (400 + 14) %
				// 255 = 159.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		public int WeekOfMonth {get;set;}
		public System.DateTime? Until {get;set;}
		/// <summary>
		/// Null stands for the default interval of 1, and ToRuleJson writes an interval part only
		/// when this has a value.
		/// </summary>
		public int? IntervalValue {get; private set;}
		public int Interval
		{
			get
			{
				return IntervalValue.GetValueOrDefault(1);
			}
			set
			{
				// Storing 1 as null keeps the default out of the serialized rule. Any other value,
				// including 0 or a negative number, is stored as given.
				if (value == 1)
				{
					IntervalValue = null;
					return;
				}
				IntervalValue = value;
			}
		}
		public System.DateTime StartDate {get;set;}
		public string ErrorMessage {get;set;}
		/// <summary>
		/// Clearing Frequency makes the rule behave as non-recurring: ToRuleJson returns an empty
		/// string and GetOccurrences yields the event once. GetDescription returns this message
		/// before anything else.
		/// </summary>
		public void SetError(string message)
		{
			ErrorMessage=message;
			Frequency=RecurrenceFrequency.None;
		}
		public bool HasError
		{
			get
			{
				return !string.IsNullOrEmpty(ErrorMessage);
			}
		} 
		/// <summary>
		/// Changes only count-limited rules and clamps at 1. For example, a count of 5 reduced by 7
		/// becomes 1, not -2.
		/// </summary>
		public void DecreaseCount(int	amount)
		{
			if (EndType ==RecurrenceEndType.Count)
			{
				OccurrenceCount-=amount;
				if (OccurrenceCount < 1)
				{
					OccurrenceCount=1;
				}
			}
		}
		/// <summary>
		/// Builds a rule from a JSON array of strings, and null or empty input returns a rule with
		/// nothing set. Each line starting with the six-character prefix is cut after six
		/// characters and split on ';' into parts, and each part is split on '=' into a key and
		/// value, applied in order. Any exception lands in the outer catch, which logs the input
		/// and sets an error; this includes a part without '=', a non-numeric number, or a JSON
		/// null list. Fields set before the failure stay on the returned rule.
		/// </summary>
		public static RecurrenceRule Parse(string json)
		{
			RecurrenceRule rule = new RecurrenceRule();
			if (string.IsNullOrEmpty(json))
			{
				return rule;
			}
			try
			{
				System.Collections.Generic.List<string> lines = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<string>>(json);
				foreach (string line in lines)
				{
					if (line.StartsWith(Decode("ÝÄÈèî\u0088","\u0006xb®.\u001C\nÐl'")))
					{
						foreach (string part in line.Substring(6).Split(new char[]
						{
							';'
						}))
						{
							string[] pair = part.Split(new char[] { '=' });
							if (pair[0] == Decode("EXTI","²_¬D®u\u0011\u0087"))
							{
								// Values other than these four leave Frequency unchanged and raise
								// no error.
								switch (pair[1])
								{
									case "DAILY":
										rule.Frequency=
										RecurrenceFrequency.Daily;
										break;
									case "WEEKLY":
										rule.Frequency=
										RecurrenceFrequency.Weekly;
										break;
									case "MONTHLY":
										rule.Frequency=RecurrenceFrequency.Monthly;
										break;
									case "YEARLY":
										rule.Frequency=RecurrenceFrequency.Yearly;
										break;
								}
							}
							else
							{
								// Sets a count end. int.Parse throws on a non-number, and the
								// outer catch turns that into an error.
								if (pair[0] == Decode("=ÊÙÝÎ",	"¤®ÅðåùüûÎ"))
								{
									rule.EndType=RecurrenceEndType.Count;
									rule.OccurrenceCount=
									int.Parse(pair[1]);
								}
								else
								{
									// This branch reads rule.Frequency, so it fills Days only when
									// the frequency part came earlier in the same line. For daily
									// or yearly rules, or before any frequency has been read, the
									// values are ignored.
									if (pair[0] == Decode("ÃÑË×Ä",	"yn¼Ü\u001Cl¼9iÍ"))
									{
										try
										{
											string[] values = pair[1].Split(new char[] { ',' });
											if (rule.Frequency
												==
												RecurrenceFrequency.Weekly)
											{
												foreach (string value in values)
												{
													// Days is a set, so a repeated day is stored once.
													// ParseDayOfWeek throws on an unmatched value, which
													// the local catch handles.
													rule.Days.Add(ParseDayOfWeek(value));
												}
											}
											else
											{
												if (rule.Frequency
													==RecurrenceFrequency.Monthly)
												{
													// A monthly value must be a single entry of three or
													// four characters. The last two characters name the
													// day and the rest is the week number, so a
													// four-character entry starting with "-1" gives week
													// -1. Lists, longer entries and weeks outside
													// ValidWeeksOfMonth throw into the local catch.
													if (values.Count() == 1 &&
														values[0].Length > 2 &&
														values[0].Length < 5)
													{
														rule.MonthlyType=
														MonthlyRecurrenceType.ByWeekday;
														rule.Days.Add(
															ParseDayOfWeek(values[0].Substring(values[0].Length - 2)));
														rule.WeekOfMonth=int.Parse(values[0].Substring(0, values[0].Length - 2));
														if (!ValidWeeksOfMonth.Contains(rule.WeekOfMonth))
														{
															throw new System.Exception();
														}
													}
													else
													{
														throw new System.Exception();
													}
												}
											}
										}
										catch (System.Exception)
										{
											// Unlike the outer catch, this one logs the offending
											// line, sets an error and returns at once, skipping
											// the remaining parts and lines.
											Log.Error(
												WelreLio.Common.Logging.LogText.Format(
													Decode("ÚäÚÓÕÏæuyíÄÐ×ÕÊÏËÖÚÔäÖ¶¡§¤³¥¨{¡¥¦º¸¾²´",	"²öKÈîsË\u00A0\u009C¨\u0098") + line
													+
													Decode("ú",	"¯\u001D-Ú\u009C\u0093¤YsA9f!"),
													System.Array.Empty<object>()),
												169);
											rule.SetError(
												Decode("\u009Bµ´«\u0097\u009E\u0096\u0094al0ekII\u0013\\.:\"7)D\u0002\u0001YîèúµïÖÚÁ×Í²¨°õ",	"Yµ_[ÂJlKu6"));
											return rule;
										}
									}
									else
									{
										if (pair[0] == Decode(",ÎÓÇÙ",			"\u0093ÆÕIu"))
										{
											rule.EndType=
											RecurrenceEndType.Until;
											// The full date-time pattern is tried first. Its named
											// groups feed the DateTime constructor as a UTC value,
											// and out-of-range numbers throw into the outer catch.
											System.Text.RegularExpressions.Match match = DateTimeRegex.Match(
												pair[1]);
											if (match.Success)
											{
												System.DateTime until = new System.DateTime(int.Parse(
														match.Groups[			Decode("lY\"8",	"i2n+;\u0003u¥o")]		.Value),
													int.Parse(match.Groups[	Decode("d_YJ-",	"OAÇÐ`ÆÁ")]		.Value),
													int.Parse(match.Groups[	Decode(":äõ",	"¨i\u001ARÑB\u00A0")]		.Value),
													int.Parse(match.Groups[	Decode("\u0087¹¨\u0096",	"ihz\u0083")]		.Value),
													int.Parse(match.Groups[	Decode("îµëèì",	"oG×»8\u009C\u0017\u000B")]				.Value),
													int.Parse(match.Groups[	Decode("ËúÅÂÚß",	"ÓÏ¿£¿ÔË")]		.Value),
													System.DateTimeKind.Utc);
												rule.Until=until;
											}
											else
											{
												match = DateRegex.Match(
													pair[1]);
												// On top of the pattern match, the value must be
												// exactly eight characters long. The end becomes
												// midnight UTC of that day, and isDateOnlyUntil
												// records the form for ToRuleJson.
												if (match.Success &&
													pair[1].Length == 8)
												{
													System.DateTime until = new System.DateTime(int.Parse(
															match.Groups[				Decode("é×óëì÷ò",			"/ÔrãÁR)x9øÀ")]	.Value),
														int.Parse(match.Groups[		Decode("ùÔ¬½¸",			"qp\u0090Bg\u008A")]	.Value),
														int.Parse(match.Groups[		Decode("Çëè",			"dPWw.àóÙä¸\txË")]		.Value), 0, 0, 0,
														System.DateTimeKind.Utc);
													rule.Until=until;
													rule.isDateOnlyUntil=true;
												}
												else
												{
													// Neither form matched, so the code logs the line,
													// sets an error and stops parsing.
													Log.Error(
														WelreLio.Common.Logging.LogText.Format(
															Decode("¤\u0088\u0099\u009B\u009Bb-`t\u0002YQEM lt\u000F/<&:Z¤ÿýòÅÉ\u008EÜÒã",	";¬ó\u0007\u0014JWmo")	+ line+
															Decode("\u001D",	"ýdâí3O"),
															System.Array.Empty<object>()),
														206);
													rule.SetError(
													Decode("IGJEEL \"0?A\u001A\u001A\u001A\u0018¤íýëÍÆÚ\u0095Õ°ê¿·«Æ\u009E\u0081\u008BseclzB\u0003",	"\u000C¯\u000BT×t¬"));
													return rule;
												}
											}
										}
										else
										{
											if (pair[0] == Decode("ý\u007F}|ÅÇÕÒïÍïÆ",					"¸¬í\u0019®¿\u0083"))
											{
												// Going through the Interval setter means a value of
												// 1 is stored as null.
												rule.Interval=int.Parse(
													pair[1]);
											}
											else
											{
												// This key is accepted and ignored.
												if (pair[0]
													==Decode("»¯¯¦¯§¯²¹º²¶­ý",								"ãÃÚÇí^Ñ"))
												{
												}
												else
												{
													// Any other key is treated as unknown: it is logged
													// with the whole line, and parsing stops with an
													// error.
													Log.Error(
														WelreLio.Common.Logging.LogText.Format(
															Decode("ZXXQSÎÖ¯ÁÒÁÌÅÄÓËì"
																					+	"\u009dÛ\u0088ÏÚå\u0088²«\u009Búýù×øÍÎÐî\u0017 .3º¿ÈÆËÐÉÈ®ª",	"ü·½¸¦¤¬ª¬º")	+
															pair[0] +
															Decode("ú\u0088\u0086Ï",													"¡\u001C=ßÅ")			+
															line +
															Decode("J",														"¾ñáü&º"),System.Array.Empty<object>()),
														219);
													rule.SetError(
														Decode("\u00184;*\u0014\u001F\u0011\u0015áì°åëÉÉ\u0093Ü®º¢·©Ä\u0082\u0081Ùog{6nQ[BV23+1r",
																				"ê¸Ô¢³¡¿§È"));
													return rule;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (System.Exception exception)
			{
				// Reached for any failure not handled above; the rule keeps whatever was set
				// before the exception.
				Log.Error(
					WelreLio.Common.Logging.LogText.Format(
						Decode("\u008Bµ²\u008E\u008C\u0094×\u008Ai-p~QLB^_)%)?A\u001A\n\u0015\u0008öù÷÷ÃÂ\u008EÆÈ±£¿¿åÆ",
						"í¦äTQ§;÷")					+
																							json			+
						Decode("Ú","»¾ÞÛ·²Ô°º¼¦«")	+
																							exception.ToString(),
																							System.Array.Empty<object>()),
																							227);
					rule.SetError(
						Decode("2\u0002\r\0\u000Eñïÿûú\u0086ßÁ×§é¶¸¬\u0088\u008D\u0087Úkz0yqQ\u000C@O18 $)\u0001\u000F\\", "Õû\u0096÷"));
			}
			return rule;
		}
		/// <summary>
		/// Serializes the rule as a JSON array with one line: a prefix, then parts joined by a
		/// separator in the order frequency, end, interval, days. A rule with Frequency None,
		/// including one that failed to parse, gives an empty string rather than JSON.
		/// </summary>
		public string ToRuleJson()
		{
			if (Frequency==RecurrenceFrequency.None)
			{
				return "";
			}
			System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
			string frequencyName = "";
			switch (Frequency)
			{
				case RecurrenceFrequency.Daily:
					frequencyName = Decode("ÄÆÇÙÅ","'w_\u0082ò\u0081Í");
					break;
				case RecurrenceFrequency.Weekly:
					frequencyName = Decode("\u0004\u0007\u0010õû\u0006\u0008ÿØñàþïì¿»",	"GÛZ·ÈDàNËt\u007FôQ«ýÍ\\\u008C");
					break;
				case RecurrenceFrequency.Monthly:
					frequencyName = Decode("UPhy|w\u001B",	"ÓÎk\nÆ\u0003d¾");
					break;
				case RecurrenceFrequency.Yearly:
					frequencyName =Decode("\t\u0012\u001F7 *",	"ËWª\u0082´z¦4ÉÒW");
					break;
			}
			parts.Add(Decode("¶Åµ¯·»¤ªý",	"¸¦Î\u0017æ!+-ÄØU")+frequencyName);
			if (EndType==RecurrenceEndType.Count){
				parts.Add(Decode("áæåùêø",	"AµdGÌ")+string.Format("{0}",	OccurrenceCount));
			}
			else
			{
				if (EndType==RecurrenceEndType.Until)
				{
					if (isDateOnlyUntil)
					{
						// Mirrors the eight-character end accepted by Parse, so a rule read that
						// way is written back without a time.
						parts.Add(Decode("ï±¿öÚêóë¼ôÇ§ÛÀÞã²²Ä¯¼ùâðÅ³µÁÒÊ",	"Ó¢Åº©á¬Ùâªíò")+string.Format("{0:yyyyMMdd}",Until));
					}
					else
					{
						// Until is formatted as stored, without time-zone conversion. T and Z are
						// not format specifiers and appear literally.
						parts.Add(Decode("£³QE_'",	"òß\u0014\u0010ò\u00AD")+string.Format("{0:yyyyMMddTHHmmssZ}",Until));
					}
				}
			}
			if (IntervalValue.HasValue)
			{
				parts.Add(Decode("ðä¬ÉÇïü",	"¶¥ÈÅ÷"+"¸Û§äôÄù")+string.Format("{0}",IntervalValue));
			}
			System.Collections.Generic.List<string> dayNames = new System.Collections.Generic.List<string>();
			foreach (System.DayOfWeek day in Days)
			{
				// Day codes are the first two upper-case letters of the DayOfWeek name; for
				// example, Wednesday gives WE. Daily and yearly rules do not write them.
				dayNames.Add(day.ToString().ToUpper().Substring(0, 2));
			}
			if (Frequency==RecurrenceFrequency.Weekly)
			{
				// A weekly rule with no days writes no day part, and GetOccurrences then falls
				// back to the start day.
				if (dayNames.Count > 0)
				{
					parts.Add(Decode("vb\u0006\u0008\tj",	"ahd\u0006]\u0096·aê")+string.Join(Decode("\u0011",	"\u0014nÒçóãO"),	dayNames));
				}
			}
			else if (Frequency==RecurrenceFrequency.Monthly && MonthlyType!=MonthlyRecurrenceType.ByDate)
			{
				// By-weekday needs exactly one day and is written as the week number followed by
				// the day code; for example, week 2 and Tuesday give 2TU. Any other day count, or
				// a monthly type other than ByDate or ByWeekday, throws instead of producing text.
				if (MonthlyType==MonthlyRecurrenceType.ByWeekday)
				{
					if (dayNames.Count == 1)
					{
						parts.Add(Decode("¯\u00AD¿BS,",	"8<\u0080ø[\u0016\nlÊ[J\u00886ù")+string.Format("{0}{1}",
							WeekOfMonth,
							dayNames[0]));
					}
					else
					{
						throw new System.Exception(Decode("\u009Bµ´«\u0097\u009E\u0096\u0094al0rlWCA\0a,./}\u000B\rR\rèâ®âùÆÁ\u0091ÑÌæ£»¯Â\u009A\u0080\u0092\u009Dok}~F\tYY\u001E1$6z\u000C\u0007\u0001\u0002\u0015èò²ëÅÄÛÇÎ¦¤²½ñ",	"\u009C0þýî¼¦"));
					}
				}
				else
				{
					throw new System.Exception(Decode("ÍÌÍÒßÓÌÊÃÁ¾Å¾ÇÌÃ\u0014À¸®©±½óóìæà",	"ÏÃ{¹,A9ø\u001F\u0013"));
				}
			}
			// All parts go into a single line, and serializing the list gives the array shape
			// Parse reads.
			lines.Add(Decode("\0\u000B5++O",	"\u009E\u0018ÄÖ")+string.Join(Decode("Q",	"1O;ö/s"),	parts));
			return Newtonsoft.Json.JsonConvert.SerializeObject(lines);
		}
		/// <summary>
		/// Builds a localized sentence for the rule. The date argument supplies the day of month,
		/// weekday and month shown for monthly and yearly rules, so the text reflects that date
		/// rather than stored fields. An error message takes precedence over everything else.
		/// </summary>
		public string GetDescription(System.DateTime	date)
		{
			if (!string.IsNullOrEmpty(ErrorMessage))
			{
				return ErrorMessage;
			}
			if (Frequency==RecurrenceFrequency.None)
			{
				return Localizer.GetText(Decode("bT).>0\u000E\u0002@'\u0019àÿãêúÈÎÑ\u0095\u008C¬¦²¬",	"Øk%Ì+ê\u009F\u008B"),0,false);
			}
			string text = "";
			if (Frequency==RecurrenceFrequency.Daily)
			{
				if (Interval==1)
				{
					text = Localizer.GetText(Decode("gS,-#?3\u0001E \u001CãòüçùÍÉÔ\u0096û§¤¸¢",	"êq\u008AL2HD\u0086?\u000Boü"),0,false);
				}
				else
				{
					text = Localizer.GetText(Decode("áÕ®¯½±±\u0083Ã¦\u009E`\u007FcjzHNQ\u0015\u0006(9;'1\u0005\u001E\u001FÈæûóïÒÊÞ",	"$SnÏû"),new string[] { Interval.ToString() }	);
				}
			}
			else if (Frequency==RecurrenceFrequency.Weekly)
			{
				if (Interval==1)
				{
					text =Localizer.GetText(Decode("@rOL\\^P b\u0001?\u0002\u001D\u001D\u0004\u0018êè÷·÷ÂËÞÐº",	"ÖúþC,ù\u0006¤Øª\u0004"),0,false);
				}
				else
				{
					text =Localizer.GetText(Decode("9\u001D\u0016çåùùû\u008BþÖÙ´º½³³\u0087\u008EÜ®dmdzdpB_\\\t):0.\u0015\u000B\u001D",	"Ñ«ÙÃÍÎÇÂ"+"ÃÑÕºÏËÓ"),new string[] { Interval.ToString() }	);
				}
				System.Collections.Generic.List<string> dayNames = new System.Collections.Generic.List<string>();
				foreach (System.DayOfWeek day
					in
					Days)
				{
					dayNames.Add(day.ToString());
				}
				text = text+Decode("\u009D",	"ò<û\u0092nL8w¯")+
				Localizer.GetText(Decode("ÇÊêø ¸©ÝêýðÞùáè\\XYRYTEA\tH\u001d+\u000b;8,6",	"º¬É¿¶Ò÷¿"),0,false)+Decode("¢",	"\u009CÅs¬G");
				// When all seven weekdays are set, one localized phrase replaces the list of
				// names.
				if (dayNames.Count==7)
				{
					text = text+
					Localizer.GetText(Decode("´»¹½ª«æ¬¶½¸ôé·ÈëÊî",	"ôW»)Å\u0081¶ö\u001Bl\u0090"),0,false);
				}
				else
				{
					text = text+string.Join(Decode("\u0015`",	"Õà³ÎÏ\u008E¹@\r5g&"),	dayNames);
				}
			}
			else if (Frequency==RecurrenceFrequency.Monthly)
			{
				if (Interval==1)
				{
					text = Localizer.GetText(Decode("ËÏÀÑ×«§µù\u008C\u0080\u008F\u0086\u0088pl~t{\u000Ba\\T5 #/",	"¦ÚYÄ\u0096ÊDX·Îß\u001CrdèKÐ\u0001"),0,false);
				}
				else
				{
					text = Localizer.GetText(Decode("GsLMC_S!e\0<\u0003\u0012\u001C\u0007\u0019íéô¶ÒÉÃÀÓ®°\u0084¾³\u0080¥\u009D\u008Eg{fvr",	"ÊÅÌµ\nÏ\u0081LA\u0080"),new string[] { Interval.ToString() }	);
				}
				text = text+Decode("S",	"É×Í")+Localizer.GetText(Decode("d^S  :4\u0004F=\u0013\u001EñùàüÎÄË\u009Bó\u00AD",	"\u000Büx¯\u0081\rx)¥\u0083¢/Û"),0,false)+Decode("h",	"Ê¼");
				// By-date text uses the given date's day of month.
				if (MonthlyType==MonthlyRecurrenceType.ByDate)
				{
					text = text+
					Localizer.GetText(Decode("\u0001±¹¶¹\u00ad¤³Í",	"\u001C×V\u0003."),0,false)+
					Decode("t",	"±\u008AÅR\u008E=Éüæí")+string.Format("{0}",date.Date.Day);
				}
				else
				{
					if (MonthlyType==MonthlyRecurrenceType.ByWeekday)
					{
						text = text+
						Localizer.GetText(Decode("³¸¶ÊÊ´²§®î\x02<:6B?4ï¤á£¨ÒÞ\u0005\u001d\u0002<",	"Qgp-\u0091§±\u001C_\u0002L#IïV"),0,false)+
						Decode("\u0095",	"Ðå¼B\u0088õS");
						// The week is (day - 1) / 7 + 1 with the fraction dropped. Day 15 gives 14
						// / 7 = 2, so week 3. Days 29 to 31 give 5, which becomes -1 to match the
						// -1 entry of ValidWeeksOfMonth.
						int weekOfMonth =(int)((decimal)(date.	Date.Day-1)/
																(decimal)(7)) +1;
						if (weekOfMonth==5){
							weekOfMonth=-1;
						}
						switch (weekOfMonth)
						{
							case 1:
								text = text+
								Localizer.GetText(Decode("ÿÂÃÀÇ\u00adª´ôÏÔÉÐ}{mnv4|DU",	"JR0ô\u009BÇ"),
																																				0,false)+
								Decode("h",	"¶£\u0098U¬î\u0093fø");
								break;
							case 2:
								text =text+
															Localizer.GetText(Decode("´\u008E\u0083\u0090\u0090mew7rBM@N1/?;:H>\u0011\u0018íçô",	"QØ\u001D\u0099ÝP\u000C¡bÚ"),0,false)+
															Decode("á",	"]NÄQ\u0013õ\u009C");
								break;
							case 3:
								text = text+
								Localizer.GetText(Decode("¡\u0095in~pNB\0gY ?#*:\u0008\u000E\u0011UÖáùåú",	"Ü¼ÄÆØ»îÝ"+"åîÅÁÚ×Þâ"),0,false)+
													Decode("¥",	"Â\u0089ü<*H");
								break;
							case 4:
								text = text+
															Localizer.GetText(Decode("d^S  :4\u0004F=\u0013\u001EñùàüÎÄË\u009Bú¬¿£¬·",	"ÍËÓÜ×ÏÚ£ÒÒ"+
																																				 		"ÜÐþÜûÔð"),0,false)+
													Decode("¸",	"±");
								break;
							case -1:
								text = text+
															Localizer.GetText(Decode("÷ñö\u0000\u0013\u0011\u0015\u0014\u0004¡\"qòûÔæéªë",	"\u0018¼\u0086óä"),0,false)+
															Decode("ç",																					".ÃÙû\u0099¯iÍ\u0081Î");
								break;
						}
						text = text+
						date.Date.DayOfWeek.ToString();
					}
				}
			}
			else if (Frequency==RecurrenceFrequency.Yearly)
			{
				if (Interval==1)
				{
					text =Localizer.GetText(Decode("ÂôÉÎÞÐ®¢à\u0087¹\u0080\u009F\u0083\u008Aeimp2zOPJS?",	"^\u0004EA#&\u007fyy#\">"),0,false);
				}
				else
				{
					text = Localizer.GetText(Decode("î¨¥ªº´\u008A\u008EÜ«dkzdoAEQ\\n\u001E+4.\u000F\u0013%\u0011\u0012ãÄúïÇÛÆÖÒ",	"CÇÕÙ×\u0019î&ä"),new string[] { Interval.ToString() }	);
				}
				text = text+Decode("È",		"Î\u0019p\u0090#gÒ¦")+
												Localizer.GetText(Decode("3\u0007\u0018\u0019ïãÿý±ôÈ×Î°»µ¹½\u0080Â¼\u0094",	"_Å\u0094\u00AD,§Y"),0,false)+
												Decode("»",		"u¸\u0098Ô°\t¹M|")+string.Format("{0:MMMM d}",		date.Date);
			}

			if (EndType==RecurrenceEndType.Count)
			{
				text = text+Decode("\u009F\u009A",
																	"üÏg\u007FSË×\nµ©O")+string.Format("{0}",OccurrenceCount)+
																	Decode("D",			"\u001DnQ\u0087")+
				Localizer.GetText(Decode("¿\u009B\u0094ddfxx\nyWZ55<02\0\u000F_,\u0016ëèç",	"\u00ADÖ;,\u0088(")		,0,false);
			}
			else
			{
				// The end is converted to local time and shown as abbreviated month, day and year.
				if (EndType==RecurrenceEndType.Until)
				{
					text = text+
					Decode("\n\r",	"VÏEºç")+
					
					Localizer.GetText(Decode("Rdy~N@^R\u0010\u0017)0/\u0013\u001A\n\u0018\u001Eá¥Ç÷ÔÎÂ",	"'M\u001Aw\u001B©úù]6,\n"),0,false)+
					Decode("/",		"Ó»É")+
					string.Format("{0:MMM d, yyyy}",Until.Value.ToLocalTime());
				}
			}
			return text;
		}
		/// <summary>
		/// Maps a two-character code to DayOfWeek by comparing it in turn against seven decoded
		/// codes. A value matching none of them throws, and Parse's handlers turn that into an
		/// error.
		/// </summary>
		public static System.DayOfWeek ParseDayOfWeek(string value)
		{
			if (value == Decode("ÚÅ","$\u0011K¢A¦¾Óñ"))	return System.DayOfWeek.Sunday;
			if (value ==  Decode("ùô","ä{bbÉt+ &"))	return System.DayOfWeek.Monday;
			if (value == Decode("þä","ÒôAL&"))	return System.DayOfWeek.Tuesday;
			if (value == Decode("ÐË","ÄLé\u008C¹\u0010²}"))	return System.DayOfWeek.Wednesday;
			if (value == Decode("\t,","[\u0090!P:\u001C¼¤±"))	return System.DayOfWeek.Thursday;
			if (value == Decode("lc","Q¤ÆmV\u0088,=\"*ÐDô{"))	return System.DayOfWeek.Friday;
			if (value == Decode("´¯","\u0092í\u001EI®g¹Z"))	return System.DayOfWeek.Saturday;
			throw new System.Exception(Decode("Ô´§¬¦°¡ì²¼¢µ²±¶·à¥ê\u0096ê¬¨\u008fê¿©¼«°­ìÈù","\u001EøêÐÎ*v\u001F"));
		}
		/// <summary>
		/// Lazily yields copies of the event made by CalendarEvent.CreateNew with a running index,
		/// starting from the event's local start. A non-recurring rule yields the event once,
		/// whatever the window. Nothing happens, including the weekly change to Days, until the
		/// caller enumerates.
		/// </summary>
		public System.Collections.Generic.IEnumerable<CalendarEvent> GetOccurrences(CalendarEvent calendarEvent,
			System.DateTime	from,
			System.DateTime	to)
		{
			
			if (Frequency==RecurrenceFrequency.None)
			{
				yield return CalendarEvent.CreateNew(
					calendarEvent,
					calendarEvent.LocalStartDateTime,
					0);
				yield break;
			}
			int index = 0;
			System.DateTime	current = calendarEvent.LocalStartDateTime;
			// Every occurrence keeps the original length, which decides whether it overlaps the
			// window start.
			System.TimeSpan duration = calendarEvent.EndDateTime-calendarEvent.StartDateTime;
			// Never runs up to the window end. Count stops after OccurrenceCount steps counted
			// from the series start. Until compares the candidate's date with the local end time.
			while (
				(
					
					EndType==RecurrenceEndType.Never ||

					(EndType==RecurrenceEndType.Count && 
						index < OccurrenceCount) ||

					(EndType==RecurrenceEndType.Until && 
						current.Date <=	Until.Value.ToLocalTime()))

				&&
				current < to.ToLocalTime())
			{
				// An occurrence starting before from but ending on or after it is still yielded.
				// The index advances for skipped ones too, so with a count of 3 and a window
				// starting after the first occurrence, only indexes 1 and 2 are returned.
				if (current + duration >=
					from.ToLocalTime())
				{
					CalendarEvent occurrence = CalendarEvent.CreateNew(calendarEvent,
																current,
																index);
					yield return occurrence;
				}
				int previousIndex = index;
				index = previousIndex + 1;
				switch (Frequency)
				{
					case RecurrenceFrequency.Daily:
						current = current.AddDays(Interval);
						break;
					case RecurrenceFrequency.Weekly:
						// Without days, the start weekday is used, and this changes the rule's own
						// Days set.
						if (Days.Count == 0)
						{
							Days.Add(current.DayOfWeek);
						}
						System.DayOfWeek dayOfWeek;
						// Walks one day at a time until it reaches a chosen weekday, and on each
						// Sunday jumps Interval - 1 extra weeks. For example, with Interval 2 and
						// Days {Monday}, from a Monday it passes Tuesday through Sunday, jumps 7
						// days and stops on the Monday 14 days after the start.
						do
						{
							current = current.AddDays(1);

							dayOfWeek = current.DayOfWeek;
							if (dayOfWeek == System.DayOfWeek.Sunday)
							{//it is sunday
								current = current.AddDays((Interval - 1) * 7);
							}
						} while (!Days.Contains(dayOfWeek));
						break;
					case RecurrenceFrequency.Monthly:
						if (MonthlyType ==
							MonthlyRecurrenceType.ByDate)
						{
							// Keeps the day of month, and AddMonths clamps it to the last day of a
							// shorter month.
							current = current.AddMonths(Interval);
						}
						else
						{
							System.DateTime nextMonth = current.AddMonths(Interval);
							if (WeekOfMonth > 0 &&
								WeekOfMonth < 5)
							{
								// For weeks 1 to 4, it starts on the first of the target month,
								// keeping hour and minute but zeroing seconds. It then moves
								// forward to the first day in Days and adds whole weeks; for
								// example, WeekOfMonth 3 adds 14 days.
								current = new System.DateTime(
									nextMonth.Year, 
									nextMonth.Month, 1,
									current.Hour, current.Minute, 0);

								while (!Days.Contains(current.DayOfWeek))
								{
									current = current.AddDays(1);
								}
								current = current.AddDays((WeekOfMonth - 1) * 7);
							}
							else
							{
								// Any other WeekOfMonth, such as -1, starts at the month's last
								// day and walks backward to the last matching weekday.
								current = new System.DateTime(
									nextMonth.Year, nextMonth.Month,
									System.DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month),
									current.Hour, current.Minute, 0);

								while (!Days.Contains(current.DayOfWeek))
								{
									current = current.AddDays(-1);
								}
							}
						}
						break;
					case RecurrenceFrequency.Yearly:
						current = current.AddYears(Interval);
						break;
				}
			}
		}
		/// <summary>
		/// Fills fields from an eight-field semicolon-separated string, acting only when Frequency
		/// is already set, and reads only the fields at indexes 1 to 5. Each invalid field logs a
		/// warning, sets Frequency to None and returns, leaving fields applied earlier in place.
		/// </summary>
		public void ImportLegacy(string legacyRule)
		{
			if (Frequency==RecurrenceFrequency.None)
			{
				return;
			}
			string[] fields = legacyRule.Split(new char[] { ';' });
			// Any other field count is rejected, including one caused by a trailing separator.
			if (fields.Count() != 8)
			{
				Log.Warning(
					WelreLio.Common.Logging.LogText.Format(
						Decode("ù®½£²³Ã\u009FÒ\u008DsiaeqE_W\u0019\u00025/<2[J\u0003\u001D\u001CóÿæþÌÊÕ\u0097Í±¾º´\u0086Æ",	"¼çX½Æä\u008Aü"),System.Array.Empty<object>()),563);
						Frequency=RecurrenceFrequency.None;
				return;
			}
			if (fields[1] == Decode("~cmz",	"\u001C\u009AeíìÍ")){
				EndType=RecurrenceEndType.Never;
			}
			if (fields[2]!=Decode("wUKB",											"\u00066N\u008EtÁzÐðÚ\u0082öñÒ")){
				// Each character must be a digit from 1 to 7, mapped to DayOfWeek as the digit
				// minus one, so 1 is Sunday and 246 gives Monday, Wednesday and Friday. Days added
				// before a bad digit remain.
				foreach(char digit in fields[2]){
					int dayNumber = 0;
					if(!int.TryParse(digit.ToString(),out dayNumber)||dayNumber<1||dayNumber>7){
						Log.Warning(
							WelreLio.Common.Logging.LogText.Format(
								Decode("ïèöëóð£½Ïãôê§ÇÌÊÌÏÆîë÷èïçô§Ø£¶ªÛÜÅÞÑæéóáÝÅ¦¶ª£¸¦ÁµÔ¿½©°§¿Õ­",
									"])µæp") +fields[2],System.Array.Empty<object>()),577);
									Frequency=RecurrenceFrequency.None; return;
					}
					Days.Add((System.DayOfWeek)(dayNumber-1));
				}
			}
			// Any value other than the single decoded match selects ByDate.
			MonthlyType =
				(fields[3]==Decode("Ú#$[³²³®²ì«×íÚîÞÓÔÚÊØÈÉÅÊ",				"¸Öõôó°")?
				MonthlyRecurrenceType.ByWeekday:
				MonthlyRecurrenceType.ByDate);

			if(fields[4]!=Decode("znNE",	"Î³£¼")){
				int interval = 0;	
				// A non-number or a value below 1 is rejected. Valid values go through the
				// Interval setter, so 1 is stored as null.
				if(!int.TryParse(fields[4],out interval)||interval<1){
						Log.Warning(
							WelreLio.Common.Logging.LogText.Format(
								Decode("ãàáìê¼àß¶±¼ØØÒ¢ÕÚÛÞÓÂÝêþö¼åíæ¹ãÀÞÉÜÅÁ¯äêêñðóìºÈÆÌ¦",
									")W\u0088û§²&vWÑ\u008BÔ") +fields[4],System.Array.Empty<object>()),591);
									Frequency=RecurrenceFrequency.None; return;
				}
				Interval=interval;
			}
			if(fields[5]!=Decode("qSAX",				"¶Ò·ȴź")){
				int count = 0;	
				// A valid count also switches the end type to Count, overriding an earlier Never.
				if(!int.TryParse(fields[5],out count)||count<1){
						Log.Warning(
							WelreLio.Common.Logging.LogText.Format(
								Decode("\u00A0\u0085\u0084\u0094di)a<WXPVL*, >B+\u0002\u0016\u0017ë´³èÄËÚÄÏ¡¥±¼À\u0094\u009A\u0087\u0095jl<9nRCWY1j>>\u007F\t\u000E\u0017\u000EðìþôûÖ\u008CÚÉá¡¡\u00A0¼\u0088\u0082\u0096Ã!",
									"/\u0080ñBH") + fields[5],System.Array.Empty<object>()),602);
									Frequency=RecurrenceFrequency.None; return;
				}
				OccurrenceCount=count;
				EndType=RecurrenceEndType.Count;
				
			}
			// Monthly-by-weekday stepping in GetOccurrences searches Days for a match, so the
			// start date's weekday is added when no day was given.
			if (MonthlyType ==
				MonthlyRecurrenceType.ByWeekday && Days.Count == 0)
			{
				Days.Add(StartDate.DayOfWeek);
			}
		}
		/// <summary>
		/// Defaults to Never, so a rule with no end part recurs until the window end.
		/// </summary>
		public RecurrenceEndType EndType {get;set;}=RecurrenceEndType.Never;
		/// <summary>
		/// A set, so repeated days collapse; GetOccurrences may add to it.
		/// </summary>
		public System.Collections.Generic.HashSet<System.DayOfWeek> Days {get;set;} = new System.Collections.Generic.HashSet<System.DayOfWeek>();
		/// <summary>
		/// ByDate is the default, and Parse switches to ByWeekday only for a valid monthly day
		/// entry.
		/// </summary>
		public MonthlyRecurrenceType MonthlyType {get;set;}=MonthlyRecurrenceType.ByDate;


		private static readonly WelreLio.Common.Logging.ILogger Log =
			WelreLio.Common.Logging.LogManager.GetLogger(
				Decode("\u008A\u008D\u0089±\u0088c`~9]J^V\u0014\u000C'+31J?\0\u0018îôçðò×\u0084ãÝÜ³¿¦¾\u008C\u008A\u0095º\u0091bhx",
				"NU\u000E-\u001B"));

		/// <summary>
		/// Its six named groups supply, in order, the year, month, day, hour, minute and second
		/// arguments in Parse.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex DateTimeRegex =
			new System.Text.RegularExpressions.Regex(Decode("Ö91M~C[\u000El\u000Ehu\u000E!U\u0015F^B¸Æý÷ÔÏ\u0090î\u008Cîó\u008C£í\u009BÄÜÄ?Npa!}\u001D\u0019\u0002\u001F2b*w1DLFÉçúä£ÿ\u009B\u009F\u0080\u009D¼ü¨õËÕÍµii{ay\u001Dq\u0001\u0015\u0006\u001B6f&KAOK-àïüôÅ\u0096ô\u0086\u0090ý\u0096©ë\u009DÎ´",
				"Ç\u0003jÉËE"));

		/// <summary>
		/// Parse uses it together with an exact eight-character length check, and its three named
		/// groups give year, month and day.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex DateRegex =
			new System.Text.RegularExpressions.Regex(Decode(
				"¼¤\u009EðÕÖÌû\u0097ã÷Øµ\u0094Â\u0080,$,&lGABUz\u0010btY:\u0015G\u0001ª¢®¤ÛÇÔ\u008Aàòäé\u008A¥×\u0091Ú",
							"\u0094<mVhÆ\u0089"));

		
		/// <summary>
		/// The week numbers Parse accepts for a monthly weekday rule; 0 and 5 are rejected.
		/// </summary>
		private static readonly int[] ValidWeeksOfMonth = new int[]{ -1, 1, 2, 3, 4, };


	}
}
