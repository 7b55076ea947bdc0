/*
 * Holds one job's settings as sixteen properties that outside code can read but only the class
 * itself can set. A single method fills all of them at once from a data object. The values then
 * stay fixed until that method runs again. The class can be passed wherever any of its three job
 * interfaces is expected.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xx_xx_x__xx______x____x.__xxxxxxxxx_____x_xx_xxx
{
	public sealed class __x__xxxxx_xxx_x__x___x : WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.ISyncJob, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.IDataExchangeJob, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.IDataExchangeLoggable
	{
		/// <summary>
		/// Until the fill method runs, this property and all the others hold their type's default
		/// value.
		/// </summary>
		public Guid _x____xxx___x_x_xxx___ { get; private set; }

		public Guid _x_xx_x_x_xx____x__xx_x { get; private set; }

		public Guid _x_x_x__xxx_xxx_x___x { get; private set; }

		public Guid _xxx_______x___xx_xx__x { get; private set; }

		public _x__x_x__xxx_xx_xxxxx__x __x____x_xx_x_xxxxxxxx { get; private set; }

		public WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x ___xx__xxx___x___x__xx__ { get; private set; }

		public WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x _x_x___xx_xxxx__xxxxx_x_ { get; private set; }

		public bool _x___xxx_x____xx__x { get; private set; }

		public bool ____xxxxxx___xxxx_xx____ { get; private set; }

		public WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___x____x_xxx_x__xxx_x__ ___xxx_x_x__x__x___x_ { get; private set; }

		public long __x__x__x_xx_x_x__xx { get; private set; }

		public long _xx_x_x_x__x___xxxxx_ { get; private set; }

		public long _x_____xx_xx_x__x__x___x { get; private set; }

		public WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x______x_x__xx_xxx__ _xx___x_xx________x__x { get; private set; }

		public List<Guid> _xx__x______x_x____x___x { get; private set; }

		public bool __xxx___x__x__x_x__xx__x { get; private set; }

		/// <summary>
		/// Overwrites every property from the matching member of data, one to one. No value is
		/// checked or changed, so nulls in the reference-typed members are taken as they are. A
		/// null data throws NullReferenceException at the first read, before any property is
		/// changed.
		/// </summary>
		public void _x_x_xx___x___x__xxxx_x(______xx__xx____xx___x_x.___x_xxxxxxx_xxx_x____ data)
		{
			_x____xxx___x_x_xxx___ = data._x________x_x____x_____;
			_x_xx_x_x_xx____x__xx_x = data.__x____xx_____xxx__x;
			_x_x_x__xxx_xxx_x___x = data._x_x__x_xxx_xxx__x__xxxx;
			_xxx_______x___xx_xx__x = data.__x_xxxx_x____x__x___x_x;
			__x____x_xx_x_xxxxxxxx = data.___xxxx_xx_xxxxxxx__x__;
			___xx__xxx___x___x__xx__ = data.___x____xx____x_x_x_;
			_x_x___xx_xxxx__xxxxx_x_ = data._x__xxx__xxx_____x___xxx;
			_x___xxx_x____xx__x = data._xxx___xxxx__x_x_x_xxx;
			____xxxxxx___xxxx_xx____ = data._xx____x_xxxxx__x____x;
			___xxx_x_x__x__x___x_ = data._xx___x_xxx_x____x___x;
			__x__x__x_xx_x_x__xx = data._xx__x_x_xx____x_x__xxx_;
			_xx_x_x_x__x___xxxxx_ = data.___xxxxx_xxxx___xx_;
			_x_____xx_xx_x__x__x___x = data.___x__xxx_xx_____xx_x__;
			_xx___x_xx________x__x = data.__x__xx___x_x_x_x_xx_;
			_xx__x______x_x____x___x = data.__x_x__xx_x_xx__x__x__x;
			__xxx___x__x__x_x__xx__x = data.___xx_xx_xx___xxxx___xxx;
		}
	}
}
