/*
 * Merges table files from a current directory and an other directory into a sync directory, where
 * each file holds one JSON row per line, and writes only the other-side rows that win. The public
 * entry method creates the sync directory and appends a brain-info record. It then calls
 * MergeTable once per row type. Each call loads the ids deleted locally since the new sync point,
 * streams both files side by side through MergeReader, and asks ShouldTakeOther about every pair.
 * Winning rows are appended to the sync file and passed to an optional callback, which for
 * attachments brings the referenced file into the sync tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_
{
	public class __x__x_xxx___xxxxx_xxx_
	{
		public static readonly TimeSpan _x_xx_xx__xx__x___xxx__x = TimeSpan.FromMinutes(2);

        private readonly ____xx__xxxxxx__x___x_xx _idSource;

		private readonly IBrainDataConnectionManager _connectionManager;
		private readonly IBrainFilePathResolverFactory _pathResolverFactory;
		private readonly IFilePathResolver _pathProvider;
		private readonly IDataExchangeLogger _logger;

		public __x__x_xxx___xxxxx_xxx_(IFilePathResolver pathProvider, IBrainFilePathResolverFactory pathResolverFactory, IBrainDataConnectionManager connectionManager, ____xx__xxxxxx__x___x_xx idSource, IDataExchangeLoggerProvider loggerProvider)
		{
			_pathProvider = pathProvider;
			_pathResolverFactory = pathResolverFactory;
			_connectionManager = connectionManager;
			_idSource = idSource;

			// The logger is requested from the provider under a name that DecodeString produces
			// when the object is constructed.
			_logger = loggerProvider.
				_xx______x_xx______xx___(DecodeString("", "òOç¬ý\u001Cyâ"));
		}

		public void _xxxxxxx_x_xx__xx__x__x_(_xxx___xx_x__x___x_____ context)
		{
		    _logger._xx____xx_xx_xxx_x_x__x_(_xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Info, context, DecodeString("|B\\6?;7\u0007G#\u0010\u000Eäï", "~\u0089ºlN*Eö¾&"));

			// All three directories are resolved from the same context value, so each table file
			// name maps to one file in each of them.
			string currentDataPath = _pathProvider._x__xx_____xxxx____xx(context._xxxxxxx__xxx_x_x__xx_xx);
            string otherDataPath = _pathProvider._xx_xxx_x_x__x__xx_xxx_x(context._xxxxxxx__xxx_x_x__xx_xx);
            string syncDataPath = _pathProvider.__xx_xx____x_xxx___xx__x(context._xxxxxxx__xxx_x_x__xx_xx);

			// The sync directory has to exist before the brain-info writer and every MergeTable
			// call open files in it. CreateDirectory does nothing if the directory is already
			// there.
			Directory.CreateDirectory(syncDataPath);

			// The writer opens in append mode and Write adds no line break. A brain-info file that
			// already exists therefore gets this JSON appended straight after its current content.
			using (StreamWriter brainInfoWriter =
				new StreamWriter(Path.Combine(syncDataPath, ____xxx_____xxx_xx_x_xx_.___x___xxx_x__x_x_x_xxx),
					true))
			{
				string brainInfoJson = JsonConvert.SerializeObject(new _xxxx_x_x_xxx__x__xxx___
					  {
						  BrainId = context.___x_x_xxxx_____x_xx_
					  });

				brainInfoWriter.Write(brainInfoJson);
			}


			// These resolvers map an attachment row to a concrete file path, one under the other
			// directory and one under the sync directory.
			var otherPathResolver = _pathResolverFactory._x___xxxx__x____x_x__xx_(otherDataPath);
			var syncPathResolver = _pathResolverFactory._x___xxxx__x____x_x__xx_(
				syncDataPath);

			// The excluded ids are obtained once and passed only to the first table. Every other
			// table gets an empty set, so the exclusion checks in ShouldTakeOther only fire for
			// that first type.
			var excludedIds = _idSource.__x_xx_x____x_xxx_xx_x_x(
				context);

			MergeTable<_xx_xxxx___xx_x____xxx_._x_xx_x_x____xxxxx___xx_>(context,	____xxx_____xxx_xx_x_xx_._____xxxxxx_______xx___, excludedIds);
			MergeTable<_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(context, ____xxx_____xxx_xx_x_xx_.___xxxx_x_xxx_____x_xxx);
			MergeTable<_xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__>(context, ____xxx_____xxx_xx_x_xx_.____x_x____x__x_x__);

			// For attachments, the callback runs only for rows taken from the other side, and only
			// after the row has already been appended to the sync table file.
			MergeTable<_xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx>(context, ____xxx_____xxx_xx_x_xx_._xxxx_x_xxx__x_xxxxxx, attachment => {

			    // Attachments of these three Type values keep their row in the sync table, but no
			    // file is copied or moved for them.
			    if (attachment.Type != _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x___x__x__xxxxxxx__xxx &&
			        attachment.Type != _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__xx___xxxx_xxxx_x_xx___ &&
			        attachment.Type != _xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.__xx_xx_xxx__x_xx_x_xx)
			    {
			        string location = attachment.Location;
			        try
			        {
			            // The result of Path.Combine is discarded; the call is made only to see
			            // whether the location is rejected with an ArgumentException. If it is,
			            // the error is logged and the file handling below still goes ahead.
			            Path.Combine(location);
			        }
			        catch (ArgumentException exception)
			        {
			            _logger._xx____xx_xx_xxx_x_x__x_(_xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Error,
			                context,
			                DecodeString("UiE\\]RP1\t+9\u0004\u0018\u001B\u001F\u0012ê±²", "\\C3AIhù6") +
			                exception.Message + DecodeString("", "]ñÁ½\u0016") +
			                attachment.Location);
			        }

			        var otherFilePath = otherPathResolver._xxxx__x_x__x_x_x____x_x(attachment);
			        var syncFilePath = syncPathResolver._xxxx__x_x__x_x_x____x_x(attachment);
			        // The return only leaves the callback for this one attachment. Its row stays
			        // in the sync file, and later rows and tables are still merged.
			        if (!File.Exists(otherFilePath))
			        {
			            _logger._xx____xx_xx_xxx_x_x__x_(_xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Error,
			                context,
                            DecodeString("¥\u008A\u0084\u009A`h3{U\\NUU).<-@\u0001\u0007\u0019\u0019£îþýìÈ\u008AÀ\u009B§±¹¤ªËÌ°\u009Blg\u007Fc>FCCCa< v1\u000B\u0008\u0013\u0015®§ËíìÆÉÅÝÛæ¾»®\u0090\u008A\u0095×\u008Egy|!\u0002", "") +
                            otherFilePath);
			            return;
			        }

			        // The target path can sit in subfolders that do not exist yet under the sync
			        // directory, so its parent is created first.
			        Directory.CreateDirectory(Path.GetDirectoryName(syncFilePath));
			        // A Move is tried only when the state check on the source reports Ready. If
			        // the Move throws anything, the code falls back to a Copy. File.Copy is called
			        // without overwrite, so an existing target file makes it throw.
			        if (_xxx_x_xx_____xxx_xx_xxx.
			                _xxx_x_xxx_xx_xx_xx__x__(otherFilePath) ==
			            _xx_xxxx___xx_x____xxx_._xx___xxx___xx_xxx___x__.Ready)
			        {
			            try
			            {
			                File.Move(otherFilePath, syncFilePath);
			            }
			            catch (Exception)
			            {
			                File.Copy(otherFilePath, syncFilePath);
			            }
			        }
			        else
			        {
			            File.Copy(otherFilePath, syncFilePath);
			        }
			    }
			});

			// The remaining tables use an empty exclusion set and a no-op callback, so only the
			// timestamp, forgotten and local-deletion rules decide their rows.
			MergeTable<_xx_xxxx___xx_x____xxx_.__xxxxxxx_xx__xx_x_xxx>(context, ____xxx_____xxx_xx_x_xx_.__x_xx_xxx_x______xx_xx);
			MergeTable<_xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__>(context, ____xxx_____xxx_xx_x_xx_._x__xx__x_xxxxx_xxxx_x__);
			MergeTable<_xx_xxxx___xx_x____xxx_._xxxxx_x__x_x___xx_xx_x>(context, ____xxx_____xxx_xx_x_xx_._xx__xx___x_xxx________x);
			MergeTable<_xx_xxxx___xx_x____xxx_._x___x_xx__xxx___x_x__x_>(context, ____xxx_____xxx_xx_x_xx_.____xxxx_xx_x__xxxxxx___);
			MergeTable<_xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x>(context, ____xxx_____xxx_xx_x_xx_._xx_x___xx___x__x_xxxx__);
			MergeTable<_xx_xxxx___xx_x____xxx_.____xx__x____x__x_x_x__>(context, ____xxx_____xxx_xx_x_xx_._x_x_xxxxx_xx___x__xxx_x);
			MergeTable<_xx_xxxx___xx_x____xxx_.__x_xxxxxx_x_x___xxxxx>(context, ____xxx_____xxx_xx_x_xx_.___xxx_xx_xx_xx_xxx_xxx_);

			// This step runs after every table is merged, because all the MergeTable calls above
			// read from the current and other directories.
			if (!____xxx_____xxx_xx_x_xx_.___x_x____xx__x_x____)
			{
			    ___x____xx__xx___x_xx__x._x_xx_xx__xxxx_xxxxxx_(currentDataPath, true);
			    ___x____xx__xx___x_xx__x._x_xx_xx__xxxx_xxxxxx_(otherDataPath, true);
			}
		}

	    /// <summary>
	    /// Walks two files in step, both sorted ascending by Id, and reports each Id once. It
	    /// passes a pair when both sides have the Id, and a null for the side that lacks it.
	    /// </summary>
	    private class MergeReader<TItem> : IDisposable
	        where TItem: _xx_xxxx___xx_x____xxx_._x_x__xx_x_x__xx_x_x_
	    {
            public static MergeReader<TItem> Open(
                string currentFilePath, string otherFilePath)
	        {
                return new MergeReader<TItem>(LineReader.Open(currentFilePath),
                    LineReader.Open(otherFilePath));
            }

	        private class LineReader : IDisposable
	        {
	            private readonly StreamReader _reader;

	            public TItem Current { get; private set; }
                
                /// <summary>
                /// Returns null instead of a reader when the file is missing.
                /// </summary>
                public static LineReader Open(string filePath)
                {
                    if (File.Exists(filePath))
                    {
                        return new LineReader(new StreamReader(filePath));
                    }

                    return null;
                }

                /// <summary>
                /// Each line is parsed as one JSON row. At end of file Current becomes
                /// default(TItem), and MergeStep treats that null as the end of that side.
                /// </summary>
                public TItem MoveNext()
                {
                    string line = _reader.ReadLine();

                    if (line != null)
                    {
                        Current = JsonConvert.DeserializeObject<TItem>(line);
                    }
                    else
                    {
                        Current = default(TItem);
                    }

                    return Current;
                }

	            private LineReader(StreamReader reader)
	            {
	                _reader = reader;
	            }

                public void Dispose()
                {
                    _reader.Dispose();
                }
            }

	        private readonly LineReader _currentReader;
            private readonly LineReader _otherReader;

	        private MergeReader(LineReader currentReader, LineReader otherReader)
	        {
	            _currentReader = currentReader;
	            _otherReader = otherReader;
	        }

            /// <summary>
            /// Both readers are primed with their first row before stepping. The loop ends once
            /// MergeStep reports that both sides have been fully drained.
            /// </summary>
            public void Merge(
	            Action<TItem, TItem> mergeAction)
	        {
	            _currentReader.MoveNext();
	            _otherReader.MoveNext();

	            bool hasMore;
	            do
	            {
	                hasMore = MergeStep(mergeAction);
	            } while (hasMore);
	        }

	        /// <summary>
	        /// Example: current ids 1,3 and other ids 2,3 produce the calls (1,null), then
	        /// (null,2), then (3,3), then a final step that finds both sides null and returns
	        /// false. The result is only correct if both files are sorted by the same Id order that
	        /// CompareTo uses.
	        /// </summary>
	        private bool MergeStep(
	            Action<TItem, TItem> mergeAction)
	        {
	            // Once either side is exhausted, every row still left on the other side is passed
	            // with a null partner. Returning false then stops the Merge loop.
	            if (_currentReader.Current == null || _otherReader.Current == null)
	            {
	                while (_currentReader.Current != null)
	                {
	                    mergeAction(_currentReader.Current, default(TItem));
	                    _currentReader.MoveNext();
	                }

	                while (_otherReader.Current != null)
	                {
	                    mergeAction(default(TItem), _otherReader.Current);
	                    _otherReader.MoveNext();
	                }

	                return false;
	            }

	            int comparison = _currentReader.Current.Id.CompareTo(_otherReader.Current.Id);

                if (comparison == 0)
	            {
	                mergeAction(_currentReader.Current, _otherReader.Current);
	                _currentReader.MoveNext();
	                _otherReader.MoveNext();
	            }
	            else if (comparison < 0)
	            {
	                // Advances the current side while its Id stays below the other side's Id. It
	                // breaks out as soon as current runs out, so the next step drains the other
	                // side.
	                while (comparison < 0)
	                {
	                    mergeAction(_currentReader.Current, default(TItem));
	                    _currentReader.MoveNext();

	                    if (_currentReader.Current == null)
	                        break;

	                    comparison =
	                        _currentReader.Current.Id.CompareTo(_otherReader.Current.Id);
	                }
	            }
	            else if (comparison > 0)
	            {
	                while (comparison > 0)
	                {
	                    mergeAction(default(TItem), _otherReader.Current);
	                    _otherReader.MoveNext();

	                    if (_otherReader.Current == null)
	                        break;

	                    comparison =
	                        _currentReader.Current.Id.CompareTo(_otherReader.Current.Id);
	                }
	            }

	            return true;
	        }

	        public void Dispose()
	        {
	            _currentReader.Dispose();
	            _otherReader.Dispose();
	        }
	    }

        /// <summary>
        /// Decides whether an other-side row goes into the sync file. Current rows are never
        /// written, so returning false simply leaves the current version as it is.
        /// </summary>
        private bool ShouldTakeOther<T>(_xxx___xx_x__x___x_____ context,
			T current, T other,
			HashSet<Guid> locallyDeletedIds, HashSet<Guid> excludedIds)
			where T : _xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x
		{
			// Rules are checked in this order when both sides exist: exclusion for the first entry
			// type, then the forgotten state for the second type, then modification time.
			if (current != null && other != null)
			{
				if (typeof(T) == typeof(_xx_xxxx___xx_x____xxx_._x_xx_x_x____xxxxx___xx_))
				{
					var otherEntry = other as _xx_xxxx___xx_x____xxx_._x_xx_x_x____xxxxx___xx_;

					if (excludedIds.Contains(otherEntry.Id))
					{
					    _logger._xx____xx_xx_xxx_x_x__x_(
					        _xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Info, context,
					        DecodeString("", "") + $"{otherEntry.Type}" +
					        DecodeString(".", "\u0019à\u001Aùa%º½ü") + $"{otherEntry.Id}" +
					        DecodeString(
					            "è¸·®Ä\u0086\u009D\u009Dhnfsy\u0004G]Z!+\",|\u0002\u0004\u0015X\u001BãáñïÇÍ\u0090ÅÛ¨£§¿\u008D\u0091ÁÖ¯`a|nD\u0008L^\\*,7y\u0017\u000E\u0002\u0019\\áï±êúÌÈ×Ï§\u00ADð¶°\u0081Ì\u0081\u009Ftlbc{A\u0002",
					            "ü8\u000C\u0087\u0095Ó"));
						return false;
					}
				}

				if (typeof(T) == typeof(_xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x))
				{
					var currentItem = current as _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x;
					var otherItem = other as _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x;

					// The forgotten state overrides timestamps. An other row that is forgotten
					// while the current row is not is rejected, even if it is newer, and the
					// reverse case is always taken.
					if (otherItem.ForgottenDateTime.HasValue)
					{
						if (!currentItem.ForgottenDateTime.HasValue)
						{
						    _logger._xx____xx_xx_xxx_x_x__x_(
						        _xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Info, context,
						        DecodeString("QvNAB\\_7pq\u000C7\t\u0018\u0013\u0013ö©",
						            ";ûÆ\u0014þgX") + $"{otherItem.Id}" + DecodeString(
						            "\u0013M ;o;2\0\u0002\u0014\u0010åã®ùóÀËÝÔÆæ¬º¿Â\u008F\u009F\u0085\u0099iy`~L\tBRS*866\u0018FO$\u0018éäæü\u0080ÄÆÔÒ¤¯ñ¯¶\u008A\u0081Ô\u0099f*c}uCN@^&g",
						            "äM»E\u0011P\u001E+è\u0010´23"));
							return false;
						}
					}

					if (!otherItem.ForgottenDateTime.HasValue)
					{
						if (currentItem.ForgottenDateTime.HasValue)
						{
						    _logger._xx____xx_xx_xxx_x_x__x_(
						        _xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Info, context,
						        DecodeString("\0%?>3\u000F\u000E\0A¢ÝøøëÂÄÇ\u009A",
						            "") + $"{otherItem.Id}" + DecodeString(
						            "q/>\u0015M\u0019\u0014æàöþûÁ\u008CÁß¬§»³±\u009DË\u0093\u0097e(iyoCDFM%)n93\0\u000B\u001D\u0014\u0006¨\u00ADÆþÏÆÄÒ\u009E¦¤²´\u0086\u008DÏ\u0081\u0094i`3uWM]AO-?7y\u000C\u0008\r\u0014\u0010£éùùñÁÈ\u009A",
						            "(\nSË/"));
							return true;
						}
					}
				}
				
				// Only a strictly later modification time wins. Equal timestamps fall through to
				// the log below and keep the current row.
				if (other.ModificationDateTime > current.ModificationDateTime)
				{
				    _logger._xx____xx_xx_xxx_x_x__x_(_xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Info,
				        context,
				        DecodeString("fC]\\-!,\"gD", "h}Ðn") +
				        $"{typeof(T).Name}" + DecodeString("\u00A0", "èú;aiæäÙ\u0014Ï¡") +
				        $"{other.Id}" +
				        DecodeString(
				            "U\u000Bâù±õðÂÄÒÒ§\u00ADð»±\u0086\u008D\u009F\u0096{)qc>",
				            "ë!õr!\u0003Z") + $"{current.ModificationDateTime}" +
				        DecodeString("", "") + $"{other.ModificationDateTime}" +
				        DecodeString("", ""));

					return true;
				}


				_logger._xx____xx_xx_xxx_x_x__x_(_xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Info, context,
                    DecodeString("", "") + $"{typeof(T).Name}" + 
                    DecodeString("j", "Ë\u0001F7Æ«Ç") + $"{other.Id}" +
                    DecodeString(
                        "é§¶\u00ADÅ\u0081\u009C\u009Ekoyrz\u0005@\\Y $#/}\u0005\u001FR",
                        "") + $"{current.ModificationDateTime}" +
                    DecodeString("",
                        "\u009C\u0018võ×'ñiuZÛ'ô") + $"{other.ModificationDateTime}" +
                    DecodeString(
                        "\u00A0µÎÆÇÞÌÚæ®¼º\u008C\u008E\u0095×\u0089oax;@L\u0010E[/)0.\u0004\u000CA",
                        "ð*tþ\\\u0085b"));

				return false;
			}

			// When only the other side has the row, it is taken unless it is excluded or its id
			// appears among the locally deleted ids.
			if (other != null)
			{
				if (typeof(T) == typeof(_xx_xxxx___xx_x____xxx_._x_xx_x_x____xxxxx___xx_))
				{
					var otherEntry = other as _xx_xxxx___xx_x____xxx_._x_xx_x_x____xxxxx___xx_;

					if (excludedIds.Contains(otherEntry.Id))
					{
					    _logger._xx____xx_xx_xxx_x_x__x_(
					        _xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Info, context,
					        DecodeString("", "") + $"{otherEntry.Type}" +
					        DecodeString("Ð", ")¬¶d") + $"{otherEntry.Id}" +
					        DecodeString(
					            "þ\u0092\u008D\u0080Úoft~xLIW\u001A-',71\u0008\u0012R\u0018îã®ñùÏÏÅÝÛæ¿±¶\u008D\u009D\u0095\u009B\u0087(-F~OFDR\u001E&$24\u0006\rO\u0001\u0014èç²ûÅ\u0087ÜÐÖ¦©¥½»È",
					            ""));
						return false;
					}
				}

				if (locallyDeletedIds.Contains(other.Id))
				{
				    _logger._xx____xx_xx_xxx_x_x__x_(
				        _xx_xxxx___xx_x____xxx_.____x_x_x_____xxxxxxx__x.Info, context,
				        DecodeString("|)#27\u000B\n\u0004M^", "Ü>f½-@\u000CU®w´Â5]h\u0088ÁY") +
				        $"{typeof(T).Name}" + DecodeString("\u0094", "") +
				        $"{other.Id}" +
				        DecodeString("8hG^\u0014V--917\0\u0008S\u0008äåàâøÈÒ\u0092Ø´ç",
				            "") + $"{other.ModificationDateTime}" +
				        DecodeString("", ""));
					return false;
				}

				return true;
			}

			// Reached when only the current side has the row, which is never written.
			return false;
		}

        /// <summary>
        /// The convenience overloads fill in an empty exclusion set and a callback that does
        /// nothing.
        /// </summary>
        private void MergeTable<T>(_xxx___xx_x__x___x_____ context, string fileName) where T : _xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x, new()
		{
			MergeTable<T>(context, fileName, new HashSet<Guid>(), item => { });
		}

        private void MergeTable<T>(_xxx___xx_x__x___x_____ context, string fileName, HashSet<Guid> excludedIds) where T : _xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x, new()
        {
			MergeTable<T>(context, fileName, excludedIds, item => { });
		}

        private void MergeTable<T>(_xxx___xx_x__x___x_____ context, string fileName, Action<T> onItemTaken) where T : _xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x, new()
        {
			MergeTable<T>(context, fileName, new HashSet<Guid>(), onItemTaken);
		}
        /// <summary>
        /// Runs one table through the merge, appending winning other-side rows to the same-named
        /// file in the sync directory.
        /// </summary>
        private void MergeTable<T>(_xxx___xx_x__x___x_____ context, string fileName, HashSet<Guid> excludedIds, Action<T> onItemTaken) where T : _xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x, new()
        {
            HashSet<Guid> locallyDeletedIds;
            // The connection is used only to fetch the locally deleted ids for T as of the
            // context's NewSyncPointDateTime. It is disposed before any file is read.
            using (var connection = _connectionManager._x_x_x_xx___xx_xx_xx__x_(context.__xxxx_x_x_x_xxx___xx_x))
            {
                locallyDeletedIds = connection.__xx_xxxxxx_x_x____x<T>(context.__xxx__x_x___xxxxxxxxxxx.NewSyncPointDateTime);
            }

            string currentFilePath = Path.Combine(_pathProvider._x__xx_____xxxx____xx(context._xxxxxxx__xxx_x_x__xx_xx), fileName);
            string otherFilePath = Path.Combine(_pathProvider._xx_xxx_x_x__x__xx_xxx_x(context._xxxxxxx__xxx_x_x__xx_xx), fileName);
            string syncFilePath = Path.Combine(_pathProvider.__xx_xx____x_xxx___xx__x(context._xxxxxxx__xxx_x_x__xx_xx), fileName);

            // The sync file is opened in append mode, so rows from an earlier run into the same
            // directory are kept and new rows are added after them.
            using (StreamWriter writer = new StreamWriter(syncFilePath, true))
            {
                using (var reader = MergeReader<T>.Open(currentFilePath, otherFilePath))
                {
                    reader.Merge((currentItem, otherItem) =>
                    {
                        // The row is written through the writer before onItemTaken runs, so the
                        // callback always sees a row that is already in the sync file.
                        if (ShouldTakeOther(context, currentItem, otherItem, locallyDeletedIds, excludedIds))
                        {
                            _x______x__x_xx_xx_xx__x._xx_xxx_____x__x___xxx_(otherItem, writer);
                            onItemTaken(otherItem);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Each char of text is XORed with (seed + 7 × index) mod 255. The seed is the sum of the
        /// first four key chars, truncated to a char. XOR is its own inverse, so applying the same
        /// key a second time restores the input. Only the first four chars of key affect the
        /// result.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }

            return new string(chars);
        }

    }
}
