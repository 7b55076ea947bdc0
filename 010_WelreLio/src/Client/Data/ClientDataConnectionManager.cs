/*
 * Builds the path of a SQLite database file under the environment's data directory, creates the
 * file when it is missing, and returns connection options that bind this path's context setup and
 * insert helper. ModelConfiguration is read when GetConnectionOptions is called, so it must be set
 * beforehand.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.Client.Entities;
using WelreLio.Core;

namespace WelreLio.Client.Data
{
	public sealed class ClientDataConnectionManager : IClientDataConnectionManager
	{
		public ModelConfiguration ModelConfiguration
		{
			get;
			set;
		}

		public ClientDataConnectionManager(ClientEnvironment environment)
		{
			_databasePath = Path.Combine(environment.
				DataDirectory, 
				DatabaseFolderName, 
				DatabaseFileName);
		}

		private static readonly string DatabaseFolderName = DecodeString("QF^P|}", "UÊ\u0097d");

		private static readonly string DatabaseFileName = DecodeString("=\u0018\u0012<÷íúôìÍÛ×\u0093\u00A0©", "×\u0019N*ýS\u0018>");

		/// <summary>
		/// XORs each char with (seed + i*7) % 255, where seed is the sum of the key's first four
		/// chars wrapped to 16 bits; for example, seed 100 gives masks 100, 107 and 114. The key
		/// needs at least four chars.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] +
			                  key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		private readonly string _databasePath;

		public DataConnectionOptions GetConnectionOptions()
		{
			if (!File.Exists(_databasePath))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(_databasePath));
				File.Create(_databasePath).Close();
			}

			return new DataConnectionOptions(
				true, 
				ConfigureDbContext, 
				TryAddEntity, 
				ModelConfiguration);
		}

		private void ConfigureDbContext(DbContextOptionsBuilder optionsBuilder)
		{
			optionsBuilder.UseSqlite(
				DecodeString(
				           "", 
				           "Ãç\u00A0ð\u0010\u009E»\n¨5²") + 
				           _databasePath);
		}

		/// <summary>
		/// Returns null when the save succeeds. On a SQLite constraint failure (code 19) it
		/// detaches the entity so later saves on this context skip it, and returns the exception;
		/// other errors propagate.
		/// </summary>
		private static Exception TryAddEntity(DbContext context, 
		                                                  ClientRecord entity)
		{
			context.Add(entity);
			try
			{
				context.SaveChanges();
				return null;
			}
			catch (DbUpdateException ex) when (ex.InnerException is SqliteException { SqliteErrorCode : 19 } sqlEx)
			{
				context.Remove(entity);
				return ex;
			}
		}
	}
}
