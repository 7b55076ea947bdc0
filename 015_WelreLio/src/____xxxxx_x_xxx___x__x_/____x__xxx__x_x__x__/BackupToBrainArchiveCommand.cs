/*
 * Defines the context command "Brain.BackupToBrainArchive". It passes the active brain to a new
 * _xx_xxxx__xx___xxx_xxxxx and runs it with _x_xx__x_xx_xxx___x__x_x. _x__xx__x_x__xxx__xxxxxx
 * needs only an active brain. __x___xxxxxxx_xxx___ also needs the brain to be editable.
 */
using Brain.Xwt;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.____xxxxxx_x_x__xxx_x_;
using WelreLio.__x_____x_x__xx_x_x___.Model;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[ExportCtxCommand("Brain.BackupToBrainArchive")]
	public class BackupToBrainArchiveCommand : BrainCommand
	{
		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			// CanEditBrain already rejects the flag, so this equals HasActiveBrain &&
			// CanEditBrain.
			return HasActiveBrain && !ActiveBrain.__xx__xx_x__x_xxxx___xx && CanEditBrain;
		}

		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			return HasActiveBrain;
		}

		protected override void ____x________xxxx__x__xx( _xxxx_xx_xx_xx___x_x context )
		{
			_xx_xxxx__xx___xxx_xxxxx backup = new _xx_xxxx__xx___xxx_xxxxx(ActiveBrain);
			backup.___xx_x_x__x_x__xxxx___x(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x);
		}
	}
}
