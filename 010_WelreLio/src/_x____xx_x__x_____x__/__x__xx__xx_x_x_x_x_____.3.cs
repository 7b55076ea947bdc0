using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._______x_xx___x__xx_x_x___xx;
using WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;
using WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__._xxx___x___xx___x_x__xxx;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio.x_x_x_x__x_x_xx_x_x;
using static WelreLio.___x_xx__xx___x___x__xx.__x_xx__xx_x__x___xx___;
using static WelreLio.x_x_x_x__x_x_xx_x_x.__x_x_x_x__xxx_xx_x_;
using static WelreLio.xx__xx_xx___x__xx_xx_x.__x_xx__xxx_xx___x_x__;
using static WelreLio.xxx__x__x_x_xx_xx____.__xxx___x__xx___xx_x__;

namespace WelreLio._x____xx_x__x_____x__
{
	public partial class __x__xx__xx_x_x_x_x_____ : IClientLogic
	{
		private void _xxxx______xx__xx_xxxxx_(Guid brainId)
		{
			lock (_xx__x_xxxx_x_xxxx_xxx__)
			{
				if (!_x__xxxxxxx_x__x_xxxxx_.ContainsKey(brainId))
				{
					WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx.__x_x_x_x___x_x__xx_x___ connector = _xxx__xx_x___x_xx_xxx___.__x_x_x__xxx_x__xx__x_x_<WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx.__x_x_x_x___x_x__xx_x___>();
					List<Guid> thoughtIds;
					if (brainId != WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______.__xx___x____x__x_x__x_)
					{
						WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ brain = _xxx_x_x_xxx_x___x_x___.Single((WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ candidate) => candidate._xxxxxx_x_x______xx__xx_ == brainId);
						thoughtIds = brain._xx_x__x___x__xx_xx_xxx_;
						WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.___x_____xx_xx__xx__x__x server = __x____x___x______xx__x_().Single((WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.___x_____xx_xx__xx__x__x candidate) => candidate.__x_x__x_x_x__xx__xxxxx_ == brain._____x_x_____xxx_x_x___x);
						__x_xx_x__x__xxx___xxxx connection = _xxx__xx_x___x_xx_xxx___.__x_x_x__xxx_x__xx__x_x_<___xx_xx__x____xx_xxx_>()._xx__xx_xx__x__x_xxx__(server, brain);
						WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx.__x___xxx___x_x__x_x___ session = new WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx.__x___xxx___x_x__x_x___(connection);
						__xx___x___xxxx_xx_x_x[brainId] = session;
						WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx.____x__x_x_x_x___x_xxxx_ serverConnector = _xxx__xx_x___x_xx_xxx___.__x_x_x__xxx_x__xx__x_x_<WelreLio._x____xx_x__x_____x__._x___x_xxx__x_xxxx_x_xxx.IServerLogicConnectorFactory>().__x__xxxxxxxxxx__x(connection, brainId);
						__x__xx__x___xx__xxxx__[brainId] = serverConnector;
					}
					else
					{
						thoughtIds = new List<Guid>();
					}
					connector._xx__x__x__x_xx___xxx_(thoughtIds, brainId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xx__xx__xxx______.Sync, _x_x______x_____x__xx_x_(brainId), (Guid thoughtId) => _xx__xx__x_x___xx____x__(brainId, thoughtId), new Func<Guid, Guid, List<Guid>, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx__x_x_xxx_x_x__xx_x>(_xxxxxx_x__x_xxx_x_xx));
					_x__xxxxxxx_x__x_xxxxx_[brainId] = connector;
				}
			}
		}

		public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx__x_x_xxx_x_x__xx_x _xxxxxx_x__x_xxx_x_xx(Guid brainId, Guid thoughtId, List<Guid> thoughtIds)
		{
			return ___xx__x_x_x_x_x__x_xx__._x____x_x__xxx_xx_x(brainId, thoughtId, thoughtIds);
		}

		public WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.___x_____xx_xx__xx__x__x ____xx_xx_x__x_xxx_xxx(Guid brainId)
		{
			WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ brain = _xxx_x_x_xxx_x___x_x___.Single((WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ candidate) => candidate._xxxxxx_x_x______xx__xx_ == brainId);
			return __x____x___x______xx__x_().Single((WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.___x_____xx_xx__xx__x__x candidate) => candidate.__x_x__x_x_x__xx__xxxxx_ == brain._____x_x_____xxx_x_x___x);
		}

		public bool _xx__xx_xxxxx__x_x_xxx_(WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.___x_____xx_xx__xx__x__x server)
		{
			return _xxx_x_x_xxx_x___x_x___.Count((WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ candidate) => candidate._____x_x_____xxx_x_x___x == server.__x_x__x_x_x__xx__xxxxx_) > 0;
		}

		public bool ___xx_xxx_xxx_x__xxxx_x_(string path, out string brainName, out string folderName, out Guid thoughtId, out string relativeFileName)
		{
			WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ location;
			return ___xx_xxx_xxx_x__xxxx_x_(false, path, out brainName, out folderName, out thoughtId, out relativeFileName, out location);
		}

		public bool ___xx_xxx_xxx_x__xxxx_x_(string path, out string brainName, out string folderName, out Guid thoughtId, out string relativeFileName, out WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ location)
		{
			return ___xx_xxx_xxx_x__xxxx_x_(true, path, out brainName, out folderName, out thoughtId, out relativeFileName, out location);
		}

		private bool ___xx_xxx_xxx_x__xxxx_x_(bool resolveLocation, string path, out string brainName, out string folderName, out Guid thoughtId, out string relativeFileName, out WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ location)
		{
			Guid brainId;
			brainName = "";
			folderName = "";
			thoughtId = Guid.Empty;
			relativeFileName = "";
			location = default(WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_);
			string fileName = Path.GetFileName(path);
			if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$' || fileName == WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__x_xxx_xxx______x__x___.__xx___x_xx_____x__x_x || fileName == WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__x_xxx_xxx______x__x___.__xx___x_xx_____x__x_x + _x___xxxxxxxx__x_x_____("\u000FC_BL+-?", "\u0015ã·q1") || fileName.EndsWith(_x___xxxxxxxx__x_x_____("\u008DãÖÖÐ´¨", "à\u009F0òIhq"), StringComparison.InvariantCultureIgnoreCase))
			{
				return false;
			}
			string root = _xx_xx__x___x__xx_x_xx.__x_xx_xx_xx___xx_xxxx_();
			string relativePath;
			string warning = null;
			WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ brain;
			if (WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx)
			{
				int separatorCount = root.ToCharArray().Count((char character) => character == '\\');
				int position = 0;
				for (int i = 0; i < separatorCount + 1; i++)
				{
					int index = path.IndexOf('\\', position);
					if (index == -1)
					{
						return false;
					}
					position = index + 1;
				}
				relativePath = path.Substring(position);
				if (!_x__xxx___xx____x_x___ && path.Substring(0, position - 1) != root)
				{
					warning = _x___xxxxxxxx__x_x_____("enwxAJST]¦¯°¹\u0082\u008B\u008C\u0095\u009EçèñúÃÄÍÖß'(1:\u0003\u0004\r\u0016\u001F`ir{|ENW[ÀûñþðÖ\u008CÁÕ®¼ï·\u00AD\u0094\u008E\u0093\u008Br({y=LJD\\`%+02C\u001E\u0003\u0019\u0011õáõïÇÍ\u009E\u0097\u009DæïðùÂËÌÕÞ&/09\u0002\u000B\u000C\u0015\u001EghqzCDMV_\u00A0©²»¼\u0085\u008E\u0097\u0098áêóôýÆÏÓðD`|r>UMGR{h", "¦ÒzR") + path + _x___xxxxxxxx__x_x_____("\u0082ÍäüÍÅÁ\u0099²¨¡¡æÃ", "") + root;
				}
				path = Path.Combine(root, relativePath);
			}
			else
			{
				if (!path.StartsWith(root, StringComparison.InvariantCultureIgnoreCase))
				{
					return false;
				}
				relativePath = path.Substring(root.Length + 1);
			}
			string[] parts = relativePath.Split(Path.DirectorySeparatorChar, StringSplitOptions.None);
			if (parts.Length < 3)
			{
				return false;
			}
			brainName = parts[0];
			brain = null;
			if (brainName == WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______.__x___x_xx_x_x___x__xxxx)
			{
				brainId = WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______.__xx___x____x__x_x__x_;
			}
			else
			{
				brain = _xx_xxx_x__xxx__x__x_xxx.SingleOrDefault((WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ candidate) => candidate._x_xx_xxx_x___xx_xxx__xx == parts[0]);
				if (brain == null)
				{
					return false;
				}
				brainId = brain._xxxxxx_x_x______xx__xx_;
			}
			if (Guid.TryParse(parts[2], out thoughtId))
			{
				folderName = parts[1];
				string thoughtFolder = Path.Combine(root, brainName, folderName, thoughtId.ToString());
				if (path.Length > thoughtFolder.Length + 1)
				{
					relativeFileName = path.Substring(thoughtFolder.Length + 1);
				}
				if (!resolveLocation)
				{
					return true;
				}
				WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__ server = ___xxxxxx__x_xx_x____xx_.SingleOrDefault((WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__ candidate) => candidate.__xx__xx_xx___x_xxx_xx == parts[1] && candidate._xx_xxxx__xxx___x____ == brainId);
				if (server == null)
				{
					return false;
				}
				if (thoughtId == server._xxxx__xx________x______)
				{
					return false;
				}
				location = __xxx___xxx_x_xx_x______(brainId, server._xxxx__xx________x______, false);
			}
			else
			{
				if (parts[1] == __x_x_x__x___xxx______.__xx__x__x___x_x___xx__)
				{
					Guid specialId = WelreLio._xx_xx_x___xxx_x_xx__._xxx___x___xx___x_x__xxx._xx_x__x___x_x____xxxxx_(brainId);
					thoughtId = WelreLio._xx_xx_x___xxx_x_xx__._xxx___x___xx___x_x__xxx._x__xxx__x_xxxx__xxx(brainId);
					location = new WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_(brainId, brainName, specialId, "", WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx____xxx__x__x_xx__.Folder, true);
					return true;
				}
				return false;
			}
			if (warning != null)
			{
				_x__xxx___xx____x_x___ = true;
				_xxxx_x__________x___x_._x_x__xx___x_x___x__xx_x(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(warning), 2078);
			}
			return true;
		}

		public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx __xxx_____x___xxx_xxx_x(WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ location, Guid thoughtId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ attachmentKind, string extension)
		{
			WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx result = __x__xxx_x__x_xx__xxxx_(location._x__xx_xxxx__x_xx__x___).____x_xx__x_x_x__xxx___(location.___x___x___xxxxxxx__xxxx, thoughtId, attachmentKind);
			if (!result.___x__x____x__x_xxx_x___())
			{
				return result;
			}
			WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x___x_____xxx__x___x_x resolver = __x__xxxx_xxxxx_xx____._x_xxx___xxxxx_____xxxx_(location);
			List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____> matches = new List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>();
			foreach (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ attachment in result.Data.Attachments)
			{
				if (attachment.Type != WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Url && resolver._x_xx_xxx__xxxx__x_x_xx(attachment) == extension)
				{
					matches.Add(attachment);
					break;
				}
			}
			result.Data.Attachments = matches;
			return result;
		}

		public async Task<string> __x______xx_x__x_x__xx__(__x_x__xx_xx_x_xxxx___x_ request)
		{
			string cachePath = _xx_xx__x___x__xx_x_xx._xx_x_xx________x_xx_x(request.__x__xx_____xx_x___x__x_, false);
			Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
			FileInfo info = new FileInfo(cachePath);
			if (!info.Exists || info.Length == 0L || info.LastWriteTimeUtc < request._____xxx___xxxxx__x_x_ || DateTime.UtcNow.Subtract(info.LastWriteTimeUtc) > WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__._xxxx___xx_xx__xx__xx__x)
			{
				using (FileStream stream = File.Open(cachePath, FileMode.Create))
				{
					if (!request.__x_xxxx__x__xxx_____ && request._x_xxx_xxx_x_x_xxx_xx_x._xxx_x__xxxxx___x____x != WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx____xxx__x__x_xx__.Unknown)
					{
						___xxxx__x_xx__x__x.Value._xx_xx____x__x_x_x__xxx_(request._x_xxx_xxx_x_x_xxx_xx_x, stream, false);
					}
					else
					{
						WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._x_x_xxxx___x__xxx_xx_x_ download = await request._xx__x_xxx_xxx_x_x_x_xx_.__xx____xxx_x_xxxxxx__(request.__x__xx_____xx_x___x__x_);
						if (download.___x__x____x__x_xxx_x___())
						{
							download._x____xxx__xx_x____x.CopyTo(stream);
						}
						else
						{
							_xxxx_x__________x___x_.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x___xxxxxxxx__x_x_____("Åõüúî\u0083ØÔÌÍ¯¨¢²\u008C\u008EÐ\u0085\u009Bkb`~\u0002]XBS'\"23\rH", "Ç×ìó$in\u0008") + string.Join(_x___xxxxxxxx__x_x_____("`", "=\nf¼$>Ý\u008B"), download.Errors)), 2133);
						}
					}
				}
			}
			info = new FileInfo(cachePath);
			if (info.Length == 0L)
			{
				File.Delete(cachePath);
			}
			return cachePath;
		}
	}
}
