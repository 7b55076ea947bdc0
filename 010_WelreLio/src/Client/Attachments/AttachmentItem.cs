/*
 * Describes one attachment source: a local file or directory reached through a file URI, or any
 * other absolute URI kept as a URL. The constructor resolves the path, fills in kind, name, size
 * and time, and records problems, clearing IsValid when the source is unusable. Callers then set
 * Destination, which CanAttachTo consults.
 */
using System;
using System.Collections.Generic;
using AttachmentKind = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_xxx___x__x___xxx;
using AttachmentStorage = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___x__xx____xx_xxxxxx__;

namespace WelreLio.Client.Attachments
{
	public sealed class AttachmentItem
	{
		/// <summary>
		/// Name passed to the destination check. It is set in the constructor and is not updated
		/// when Name is later shortened or reassigned.
		/// </summary>
		private string _destinationName;
		
		public IAttachmentDestination Destination { get; set; }
		
		public AttachmentKind Kind { get; private set; }

		public string Location { get; private set; }

		public string Name { get; set; }

		public string SafeName
		{
			get
			{
				return WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__x_x_xxx_____xxxxx_x_(Name, false, true);
			}
		}

		public string RelativeName { get; set; }

		public DateTime LastWriteTimeUtc { get; set; }
		public long Size { get; set; }

		public bool IsNested { get; set; }
		public bool IsProcessed { get; set; }

		private readonly List<AttachmentProblem> _problems = new List<AttachmentProblem>();
		public IEnumerable<AttachmentProblem> Problems
		{
			get
			{
				return this._problems;
			}
		}

		public bool IsValid { get; private set; }

		public AttachmentStorage Storage { get; private set; }

		public AttachmentItem
		(
			string location,
			bool shortenLongName,
			AttachmentStorage storage,
			string nameOverride = null
		)
		{
			// Each failing check below clears this flag. A non-absolute location adds no problem,
			// so an invalid item can have an empty Problems list.
			this.IsValid = true;
			this.Location = location;
			this.Storage = storage;

			if (!Uri.TryCreate(location, UriKind.Absolute, out var uri))
			{
				this.IsValid = false;

				return;
			}

			if (uri.IsFile)
			{
				var print_file_name_and_size = true;

				this.Location = location = uri.LocalPath;

				// When the path is missing as given, a fixed suffix is tried first and then the
				// URL-decoded path; the first one that exists replaces Location.
				if (!System.IO.Directory.Exists(location) && !System.IO.File.Exists(location)) // if not found...
				{
					var xml_path = location + AttachmentItem.Unscramble("¤", "(ÓH@ây¹");
					if (System.IO.Directory.Exists(xml_path) || System.IO.File.Exists(xml_path))
					{
						this.Location = location = xml_path;
					}
					else
					{
						var path = System.Net.WebUtility.UrlDecode(location);
						if (System.IO.Directory.Exists(path) || System.IO.File.Exists(path))
							this.Location = location = path;
					}
				}

				if (System.IO.Directory.Exists(location))
				{
					this.Kind = AttachmentKind.Directory;

					this.Name = new System.IO.DirectoryInfo(location).Name;

					this.RelativeName = Name;

					this._destinationName = Name;

					print_file_name_and_size = false;
				}
				else if (System.IO.File.Exists(location))
				{
					System.IO.FileInfo fi;
					this.Kind = AttachmentKind.File;

					this.Name = System.IO.Path.GetFileName(location);

					this.RelativeName = Name;
					this.Size = (fi = new System.IO.FileInfo(location)).Length;

					this.LastWriteTimeUtc = fi.LastWriteTimeUtc;
					this._destinationName = System.IO.Path.GetFileNameWithoutExtension(location);

					print_file_name_and_size = true;
				}
				else
				{
					this._problems.Add(AttachmentProblem.NotFound);
					this.IsValid = false;
				}

				// A path over 1024 characters is marked invalid even when it was found, and Kind
				// and Name stay set.
				if (location.Length > 1024)
				{
					this._problems.Add(AttachmentProblem.PathTooLong);
					this.IsValid = false;
				}

				// Only valid items are shortened, to 150 characters; the helper's flag is false
				// for directories and true for files.
				if (this.IsValid && this.Name.Length > 150 && shortenLongName)
				{
					this.Name = WelreLio._x__xx_xxx___x_xxxxx__xx.____x__x____x___x_x_xxxx._______x_x__x_x_x___xxx_(Name, 150, print_file_name_and_size);
					this.RelativeName = Name;
				}
			}
			else
			{
				this.Kind = AttachmentKind.Url;
				// Over-long URLs are cut to 1024 characters and flagged, but the item stays valid.
				if (location.Length > 1024)
				{
					this._problems.Add(AttachmentProblem.PathTooLong);
					this.Location = location.Substring(0, 1024);
					this.RelativeName = this.Location;
				}
				// nameOverride is used only on this URL branch; in this constructor, file and
				// directory names come from the file system.
				this.Name = nameOverride ?? WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__x_xxxxxxxxx_xxxxxxx__(this.Location);

				if (string.IsNullOrWhiteSpace(Name))
					Name = this.Location;

				this._destinationName = Name;
			}
		}

		internal void MarkNameTooLong()
		{
			this.IsValid = false;
			this._problems.Add(AttachmentProblem.NameTooLong);
		}

		public bool CanAttachTo(AttachmentTarget target, bool confirm)
		{
			// Destination must be assigned first, and the check uses the name captured in the
			// constructor rather than the current Name.
			return this.Destination.Accepts(target, this._destinationName, confirm);
		}

		private static string Unscramble(string text, string key)
		{
			// Each character is XORed with (seed + 7*i) % 255, where seed is the sum of the first
			// four key characters. For example, key ABCD gives seed 266 and masks 11 and 18 for
			// the first two characters, and applying the same key again restores the input.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
