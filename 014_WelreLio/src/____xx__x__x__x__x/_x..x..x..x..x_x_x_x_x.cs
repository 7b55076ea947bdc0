using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using LogText = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;
using NameLabel = WelreLio._xxx_x_x_xxx__xxxx__x_xx.___xx_xx__xxxxxxxx__xx__;

namespace WelreLio.____xx__x__x__x__x
{
	// this class has methods that update objects in database
	// any instance that modifies a field of any of those objects should use these methods only
	// we have done this so that all the updates to those objects are logged, so there is a good audit trail to catch hacks

	public partial class ___x____x_xxxxxx___xx__x
	{
		/// <summary>
		/// assigns a new name to an image and to its source
		/// returns a task returning the updated image(s)
		/// </summary>
		public Task<_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx> ___xxxxx______xx_xx_x__x(_xxxxxxx_x____x__xxx___ requestData, Guid imageId, string newName)
		{
			if (!requestData._x_x_____xxx__x_________._xxxx_xx_xx___xx___x_x__)
            {
                return Task.FromResult<_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>(
                    _x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._x______xxxx______x__xx_());
            }
			
			try
			{
                requestData.__x_xx__x__xxx_x____xx__(_xxxxx___________xxxxx_("", "HP\u009BR¨\u000Ci"),
                    Array.Empty<string>());

                var image = requestData.__________xx__xxxxxx___x._x_x__xx____xx__xx__<__x_xxxxxx_xxxx___x___.AttachmentEntity>(imageId);

				requestData.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx
						(image, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);

				// convert to lowernames if on windows because it is not case sensitive
				newName = _x__x__xxx__xxxxx_x____._xx_x___x____xx__x___x_x(newName);

				var oldImageName = image.Name;

				// assign new name to image
				image.Name = newName;

				requestData.__________xx__xxxxxx___x.__x____x___xx___x_x_xxx_
						(image,
						true,
						false); // no audit log - we want Edit event at top of page to be shown, and not a log row

                ___x_______x__xxxx_xx(requestData, image, __x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ChangedName, oldImageName, image.Name);

				requestData.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_
						(image,
						__x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);

				requestData.__xx_x_xxx_x__x_xxxxx_xx._xx__x__x_x_xx_xx_____x(image.SourceId, false);

				var source =
					requestData.__________xx__xxxxxx___x
					._x_x__xx____xx__xx__<__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__>(image.SourceId);

				var renameMod = requestData
					.__________xx__xxxxxx___x
					._xx__xx_x_xx_xx__xxxxx_x(source.Id, 20, false)
					.FirstOrDefault(mod => mod.ModType ==
						__x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ChangedName);

				if (renameMod != null)
				{
                    __x_xx_x____x__xxxxx_xxx._xx_xxx_xxx__x__xx____x(LogText.__xxx__xxx_xx______xx__(
                            _xxxxx___________xxxxx_("%\u001D\r\u00A0õëûýÎÃßß\u009F", "R\u001F;¾ÝRJ³at") + source.Name +
                            _xxxxx___________xxxxx_("áCR¶N}7TäÙ°\u0019ånàôÉè·Z²Ï\"ë£\u0015ùûáAB", "âÏM\u008CÇF\u000BF\u0012ès"),
                            Array.Empty<object>()),
                        4127);
				}
				else
				{
					requestData.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._xxx__xx_xx____xx_____x_
						(___xxx_x___xxx_x__x_x_
						._xxxxxx___xx_x__xx_xx._xx_x_xxx_xx_xx__x___x_
							(source.Id));

					requestData.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx
						(
							source, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);

					var label = NameLabel._xx_xxx_x___xx___xxxx(newName); // move label to front of name, if one is specified

					if (label.Length > 0) // '' is valid value for a name 
					{
						newName = NameLabel._xxxxxxxxx___xxxx_x_xx__(newName);

						string oldLabel =
							source.Label;

						source.Label = label;

                        ___x_______x__xxxx_xx(requestData, source, __x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ChangedLabel,
                            oldLabel, source.Label);
					}

					string oldSourceName =
						source.Name;

					// assign new name to source
					source.Name = newName;

					requestData.__________xx__xxxxxx___x.__x____x___xx___x_x_xxx_
							(source,
								true,
								false); // no audit log - we want Edit event at top of page to be shown, and not a log row

                    ___x_______x__xxxx_xx(requestData, source, __x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ChangedName,
                        oldSourceName, source.Name);

					requestData.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_
							(source,
								__x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);

					requestData.__xx_x_xxx_x__x_xxxxx_xx._x_x_xx_x__x___x_x__x_x(
							new[] { source.Id });
				}

				return Task.FromResult<_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>(
					_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(
						new List<__x_xxxxxx_xxxx___x___.AttachmentEntity> { image }));
			}
			catch (Exception exception)
			{
				__x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("\u0018Z\u000C", "þ\u0013¬"), new object[] { exception }), 4152);

				if (Debugger.IsAttached)
					throw;

				return Task.FromResult<_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>(
					_x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new[] { exception.Message }));
			}
		}

		/// <summary>
		/// this method updates location of image and logs the change as ChangedLocation
		/// </summary>
		public _x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ __xx_x__x____x_x_xx__x_(_xxxxxxx_x____x__xxx___ requestData, Guid imageId, __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_ locationType, string newLocation)
		{
			if (newLocation.Length > 1024)
			{
                return _x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[]
                {
                    _xxxxx___________xxxxx_(
                        "¡\u0093\u009A\u0094\u009FlfwwT\u0007BZ_\">871F\u0008\u000C\u0018çìôòú\u0085ÁÒÂá¤ª¸º\u0090\u0083Üó\u000B",
                        "uð\u0019a^Çìö") + newLocation
                });
			}

			if (newLocation.Length > ___x_xxxx__xxxx_____x_x)
			{
				if (locationType == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.___x_x_x__x__xx_x__x__xx ||
				    locationType == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x__x_x_x__x_____x_xxxx)
				{
					return
                        _x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new string[]
						{
							string.Concat(
								_xxxxx___________xxxxx_("RnUIL^P!%&y\u0005\u001F\r\u0010\u0019çïõ¸òÇÕ\u0094Ò¬½µ¥°\u0084\u0080Ó\u0094cdu7r@BTN)h 0}", "ÒyòÓ1»Û\u0082"),
								$"{___x_xxxx__xxxx_____x_x}",
								_xxxxx___________xxxxx_("Lcz", ""),
								newLocation)
						});
				}
			}

			if (!requestData._x_x_____xxx__x_________._xxxx_xx_xx___xx___x_x__)
            {
                return _x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._x______xxxx______x__xx_();
            }

			try
			{
				var image =
					requestData.__________xx__xxxxxx___x._x_x__xx____xx__xx__<__x_xxxxxx_xxxx___x___.AttachmentEntity>(imageId);

				requestData.__x_xx__x__xxx_x____xx__(
					_xxxxx___________xxxxx_("bP!#}\t\u0004\u001C.\u0002\tåèúôÅÉÚùÓ\u00A0«¥±°\u0088", "¾¬öÔî"),
					Array.Empty<string>());

				requestData.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx.__xxxxx_x__xx___x__x____();

				requestData.____x______xx__xx_xxx_._x__x_x_____x_x_x_xxx_xx._____x_xx___x___x_x_x__(
					new ___xxx_x___xxx_x__x_x_.___xx_x_x__xx_xx_xxx____(imageId));

				requestData.____x______xx__xx_xxx_._xxxx__xx_x_xxxxxx__x_xx
						(image, __x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);

				var oldLocation = image.Location;

				// expected behaviour is that database location of image will be changed
				image.Location = newLocation;

				requestData.__________xx__xxxxxx___x.__x____x___xx___x_x_xxx_
						(image, true,
						false); // no audit log - we want Edit event at top of page to be shown, and not a log row

                ___x_______x__xxxx_xx(requestData, image, __x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ChangedLocation, oldLocation, image.Location);

				requestData.____x______xx__xx_xxx_.___x___x_xxxxxxx_x___xx_
						(image,
						__x_xxxxxx_xxxx___x___._x_____xxx___xxxx__x__xx.Update);

				_xx_x_x_xxxxx_x______xx_(requestData, image.SourceId, true);

				requestData.__xx_x_xxx_x__x_xxxxx_xx._x_x_xx_x__x___x_x__x_x
						(new[] {image.SourceId});

				requestData.__xx_x_xxx_x__x_xxxxx_xx._xx__x__x_x_xx_xx_____x
						(image.SourceId, false);

				requestData.__xx_x_xxx_x__x_xxxxx_xx._x__x___xx_xxx_xx___xx__
						(new[] {image.Id});
                
                return _x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
			}
			catch (Exception exception)
			{
				__x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("_\u001BO", "î\"NÄõGZãí&_ìT"), new object[] { exception }), 4199);

				if (Debugger.IsAttached)
					throw;

				return
					_x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[]
					{exception.Message});
			}
		}
        
        /// <summary>
        /// this method updates the file modification date and the data length of an image
        /// and logs the change as changed content
        /// </summary>
        public _x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_ ____xx___xx__x__xx___x_(_xxxxxxx_x____x__xxx___ requestData, Guid imageId, DateTime fileModificationDateTime, long dataLength)
        {
            if (!requestData._x_x_____xxx__x_________._xxxx_xx_xx___xx___x_x__)
            {
                return _x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._x______xxxx______x__xx_();
            }

            try
            {
                var image =
                    requestData
                    .__________xx__xxxxxx___x
                    ._x_x__xx____xx__xx__<__x_xxxxxx_xxxx___x___.AttachmentEntity>(imageId);

                image.
                    FileModificationDateTime = fileModificationDateTime;

                image.
                    DataLength = dataLength;

                requestData
                    .__________xx__xxxxxx___x
                    .__x____x___xx___x_x_xxx_
                    (image,
                    true,
                    false); // no audit log - we want Edit event at top of page to be shown, and not a log row

                ___x_______x__xxxx_xx(requestData, image, ___xxx__x__x_x____xxxx__(image, __x_xxxxxx_xxxx___x___._x__xxx_xxxx____x_xxx__x._x_xx__x_x__x_xxxxx_x_.ChangedContent), null, null);

                requestData.__xx_x_xxx_x__x_xxxxx_xx._xx__x__x_x_xx_xx_____x(image.SourceId, false);

                requestData.__xx_x_xxx_x__x_xxxxx_xx._x__x___xx_xxx_xx___xx__(
                    new[] {image.Id});

                return _x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_._x__xx__x_x______xx_xx_(null);
            }
            catch (Exception exception)
            {
                __x_xx_x____x__xxxxx_xxx._xxxx________x_x_xxxxxx_(LogText.__xxx__xxx_xx______xx__(_xxxxx___________xxxxx_("v$f", "]gÒu/"), new object[] { exception }), 4233);

                if (Debugger.IsAttached)
                    throw;

                return
                        _x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<_x_xx__x______xx__xxx_.___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx(new[]
                        {exception.Message});
            }
        }
    }
}
