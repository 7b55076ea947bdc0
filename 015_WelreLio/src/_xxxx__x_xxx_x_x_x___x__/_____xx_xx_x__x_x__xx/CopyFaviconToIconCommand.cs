/*
 * Offers a command that copies a file from the first entry's data folder onto the list record held
 * by ____xx___x__x__xxxxxxx__. IsEnabled requires that entry to be of kind Url. The visibility
 * check and the execute step both call GetFaviconPath, which returns null when no file is on disk.
 * As a result, the command stays hidden until the file exists.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
  using Xwt;
  using System.IO;
  using WelreLio._____x__x__x_xx___x_x_;
  using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
  using WelreLio._____x__x__x__xxx_______;
  using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

  [_xx__xxx______x_____x_xx("Attachment.CopyFaviconToIcon")]
  public class CopyFaviconToIconCommand :
    __x_x____x_x_xx_x___xx
  {
    private static readonly ILogger Logger = __x__xx_x_xxxx__x_x_x__x.GetLogger("f49ef7dfe5bf4346b9324e51c50a4329");

    public override bool IsEnabled(___________x_xxxxx_xx_x parameter)
    {
      // The null and flag checks run before the list is indexed at 0.
      if (____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_ == null ||
          !_x_xx_xxxx_xxxx_x______x)
      {
        return false;
      }
      // Only the first entry is inspected; any further entries do not affect the result.
      _xxxx__x_x____xx_____ attachment = _x_x____xxx_xx_x_xxxx__[0];
      return attachment != null && attachment._x_xxxxxx_xxx_xxxx_xxxxx == _xxxx_x_x__xxx___xx___.Url;
    }

    /// <summary>
    /// Builds the data folder from the first entry and asks for a file path keyed by the list
    /// record's Id. It returns null unless File.Exists finds the file, so callers treat null as
    /// nothing to copy.
    /// </summary>
    private string GetFaviconPath()
    {
      _xx_xxxx_x___x__x_x_xx__ listRecord = ____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__ as _xx_xxxx_x___x__x_x_xx__;
      string dataFolder = _xxxx_xxxxxxxx______x___.__x__xxxx_xxx_x_x_x___x_(_x_x____xxx_xx_x_xxxx__[0]._x_xx__x______x__x__x_);
      string pathToFile =
      ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx.__x____x__xxx__xx_x__x_.__xx_x_x__x_x___xxxx(((_x_x___xxxx__xxx__xx__x)listRecord).Id, dataFolder, false);
      if (!File.Exists(pathToFile))
      {
        return null;
      }
      return pathToFile;
    }

    public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x parameter)
    {
      // The && chain short-circuits, so the disk lookup in GetFaviconPath runs only after the type
      // test and the flag pass.
      return ____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__ is _xx_xxxx_x___x__x_x_xx__ && _x_xxx__xxxx_x_x__xx_x__ && GetFaviconPath() != null;
    }

    protected override void _xxx_xx________x_xx___x_(___________x_xxxxx_xx_x parameter)
    {
      _xx_xxxx_x___x__x_x_xx__ listRecord = ____xx___x__x__xxxxxxx__.__xx_x__x____xxxxx___x__ as _xx_xxxx_x___x__x_x_xx__;
      // The path is resolved again here rather than reused from the visibility check.
      string pathToFile = GetFaviconPath();
      ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x_xxxx_xx__xx_x___xx(((_x_x___xxxx__xxx__xx__x)listRecord).Id, pathToFile);
    }
  }
}
