using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	/// <summary>
	///		Implementation concrete <see cref="IAttachmentSearchLogic"/>.
	/// </summary>
	internal sealed class AttachmentSearchLogic : IAttachmentSearchLogic
	{
		private readonly IBrainDataConnectionManager _brainDataConnectionManager;
		private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
		private readonly INativeClientUtilities _nativeClientUtilities;
		private readonly BrainPathParser _path;
		public AttachmentSearchLogic(IBrainDataConnectionManager brainDataConnectionManager,
			IBrainFilePathResolverFactory brainFilePathResolverFactory, INativeClientUtilities nativeClientUtilities,
			BrainPathParser path)
		{
			_brainDataConnectionManager = brainDataConnectionManager;
			_brainFilePathResolverFactory = brainFilePathResolverFactory;
			_nativeClientUtilities = nativeClientUtilities;
			_path = path;
		}
		/// <summary>
		///		Tries to locate attachments within the specifed brain.
		/// </summary>
		/// <returns>
		///		A list of path's to each attachment.
		/// </returns>
		/// <param name="brain">Brain to locate attachments in.</param>
		/// <param name="searchQuery">A search query that should be applied.
		///		This value may be empty or null, in which case no attachments are returned.
		///	</param>
		/// <param name="includeGeneratedFiles">Whether to include files that are intended to be generated for the
		/// source file.</param>
		/// <param name="includeSourceFile">Whether to include the source file.</param>
		public List<AttachmentResult> FindAttachments(Brain brain,
				string searchQuery, bool includeGeneratedFiles, bool includeSourceFile)
		{
			if(includeSourceFile && includeGeneratedFiles)
			{
				throw new Exception(DecryptString("v]-$>,\u007F\u0015\u0008\u0015\táá°õñÑÄ\u0093Ó¯¼ª¤³\u0085\u0087Ò\u0098ol/sePN@W!+n35\u000F\u000F\u0002X\u001Eò\u00ADûõÁÌ\u009E", ""));
			}

			if(string.IsNullOrWhiteSpace(searchQuery))
			{
				// nothing to search for - empty query string.
				return new List<AttachmentResult>();
			}

			// there could be more than one of the same file name, so we iterate on all matches
			// meaning this is a list as we need an ordered list.
			var pathResults = new List<AttachmentResult>();
			var matchResults = new List<AttachmentResult>();
			var mainDataFolder = _brainFilePathResolverFactory.GetDataFolder(brain);
			foreach (var file in _nativeClientUtilities.GetFileList(mainDataFolder, searchQuery,
				includeGeneratedFiles, includeSourceFile))
			{
				try
				{
					if (!File.Exists(file))
					{
						continue;
					}
				}
				catch (Exception ex)
				{
					Logger.Error(LogMessage.Format(DecryptString("@kd\u007FwR\rQC!, #7\n\u0002S\réáãó½ÇÃ×Ú«®\u00A0²ü\u008A\u008CÑ\u009Eikk5y[CBLL|Gt{B$\u0015\u0004\räëö\u00A0", ">r\u008CÅ\u0094Þi") + ex.Message + DecryptString("", "^?à0öO\u008DCÇ") + file));
					continue;
				}
				var fileName = Path.GetFileName(file);
				if(includeGeneratedFiles)
				{
					Guid guid;
                    // get the relative path of the file so we can determine what this file is related to.
                    string relativePath;
                    string brainPath;
                    string sourcePath;
					if (!_path.TryParseAttachmentPath(file, out brainPath, out sourcePath, out guid, out relativePath))
					{
						// not an exocom attachment - this is unexpected, but not unintuitive.
						Logger.Error(LogMessage.Format(DecryptString("\r30\u000C\u0002\nU\u0008ìªáùíÕÈ\u0094Ú¶½±´¶\u0088\u0089\u009D\u008E\"yqcv\u0005J\\Ha!!\"8\u0016\u0005\u0013\u0015\u00A0æúáýÀÂÜÝÑ²÷ô", "îæ{ùã\tf='\u0096") + file));
						continue;
					}
					
					if (guid != brain.Id &&
						!relativePath.StartsWith(BrainFolders.SystemFolder, 
							StringComparison.InvariantCultureIgnoreCase))
					{
						var matchesIndicator = relativePath.StartsWith(Path.Combine(
							BrainFolders.GeneratedFolder, 
							BrainFolders.IndicatorFolder + DecryptString("ô", "")), StringComparison.InvariantCultureIgnoreCase);
						if (matchesIndicator && File.Exists(Path.Combine(file.Remove(file.Length - relativePath.Length),
							BrainFolders.GetFileName(BrainFileType.ProcessingMarker))))
						{
							Logger.Info(LogMessage.Format(DecryptString("èÏÁÙÏ\u00AD¥µù\u0093\u0082\u008F\u0087\u009Fl+`|SRBA\u001C%8>5\u007F(\u0002\0\u001Eñ§øãóÉ\u008CÕÓ\u00AD\u00ADï¥´\u008A\u0088\u0097ÙOg{sn\nFV\u0019%?'&(\u0010D", "")));
							continue;
						}
						var isRootIndicator = relativePath.Equals(BrainFolders.IndicatorFolder + DecryptString("¯åë", ""),
							StringComparison.InvariantCultureIgnoreCase);

						if(isRootIndicator || matchesIndicator)
						{
							matchResults.Add(AttachmentResult.CreateIndicator(guid));
						}
						else
						{
							using (var conn = _brainDataConnectionManager.CreateConnection(brain))
							{
								IEnumerable<Attachment> attachments = conn.GetAttachments(guid);
								var attachment = attachments.FirstOrDefault(x => NormalizePath(x.Location) == NormalizePath(relativePath));
								
								if(attachment != null)
								{
									pathResults.Add(AttachmentResult.Create(guid, fileName, attachment.Id));
								}
								else
								{
									Logger.Warn(LogMessage.Format(DecryptString("íÇÎ\u00A0«§»¸\u008A\u009FÒ\u009Fnz/", "a³l+\u0083±5") + string.Format("{0}", guid) + DecryptString("", "£\u000EX+ía®«©9gy") + relativePath + DecryptString("°ôñÐÀ×\u009A¯§»ö¿\u0081Ë\u0094\u0096tfk8", "p8\u0082e$ä$4")));
								}
							}
						}
					}
				}
				else
				{
					using(var conn = _brainDataConnectionManager.CreateConnection(brain))
					{
						foreach (var attach in conn.GetAttachmentsByLocation(IncludeAttachmentTypes.External, file))
						{
							pathResults.Add(AttachmentResult.Create(attach.SourceId, fileName, attach.Id));
						}
					}
				}
			}

			var totalResult = new List<AttachmentResult>();
			totalResult.AddRange(matchResults);
			totalResult.AddRange(pathResults);
			return totalResult;
		}

		private string NormalizePath(string pathRelativeToSource)
		{
			pathRelativeToSource = pathRelativeToSource.Replace('\\', '/');
			return pathRelativeToSource.ToLowerInvariant();
		}
        private static string DecryptString(string value, string key)
        {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
        }
		private static readonly ILogger Logger = LogManager.GetLogger(DecryptString("ÉÌÎðË¡®\u00A0û\u009F\u008F\u0083\u0094\u0096t)MyuFDEyK2,73\u000F\u000C\u001E\u0003-àíáùÉäÀÑÔ§", "Ë(OZyÓ÷²~ò"));
    }
}
